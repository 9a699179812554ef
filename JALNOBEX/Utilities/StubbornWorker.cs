/*
 * Keeps retrying an async action until one run completes. Start opens a gate and launches a loop
 * that calls the action; on an exception it reports to onFail, waits retryInterval and tries
 * again. A successful run or a cancellation closes the gate, which ends the loop and signals the
 * AutoResetEvent that StopAndWait blocks on. Stop closes the gate and cancels the current run or
 * delay, and Trigger is Stop followed by Start. A generation number lets only the most recent loop
 * close the gate, clear IsWorking or signal.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace JALNOBEX.Utilities
{
    // usage:  worker = new StubbornWorker(()=>CompleteNexTask(),(err)=>log(err),_heartBeat, "LoopingFromDb");
    // worker.Start() //when needed
    // worker.trigger() // wake up 
    // await worker.StopAndWait(); // stop until no work left
    public class StubbornWorker
    {
        public TimeSpan retryInterval { get; set; }
        public bool IsWorking { get; private set; }

        private Func<CancellationToken, Task> action;
        private Action<Exception> onFail;
        private CancellationTokenSource cancellationTokenSource;
        private AutoResetEvent resetEvent = new AutoResetEvent(false);
        private string name;
        /// <summary>
        /// 1 while a loop is wanted, 0 otherwise. Start launches a loop only when it flips this
        /// from 0 to 1, so repeated Start calls while the gate is open do nothing.
        /// </summary>
        private int gate;
        private int generation;
        private volatile bool stop;

        public StubbornWorker(Func<Task> action, Action<Exception> onFail, TimeSpan retryInterval, string name)
        {
            // Adapts an action that takes no token: a token already cancelled skips the call and
            // completes at once, but cancellation during the action does not reach it.
            Func<CancellationToken, Task> mainAction = (token) =>
            {
                if (token.IsCancellationRequested)
                    return Task.FromResult( 0 );

                return action();
            };

            Initialize(mainAction, onFail, retryInterval, name);
        }

        public StubbornWorker(Func<CancellationToken, Task> action, Action<Exception> onFail, TimeSpan retryInterval, string name)
        {
            Initialize(action, onFail, retryInterval, name);
        }

        private void Initialize(Func<CancellationToken, Task> action, Action<Exception> onFail, TimeSpan retryInterval, string name)
        {
            this.action = action;
            this.onFail = onFail;
            this.retryInterval = retryInterval;
            this.name = name;
        }

        public void Start()
        {
            if (Interlocked.Exchange(ref gate, 1) == 0)
            {
                int loopGeneration = Interlocked.Increment(ref generation);
                // A loop started before the last Start or Trigger no longer closes the gate or signals.
                bool IsCurrentLoop() => loopGeneration == Volatile.Read(ref generation);
                // Reset before launching so a StopAndWait waits for this loop's end rather than a
                // signal left by an earlier loop.
                resetEvent.Reset();
                SystemTask.FireAndForget(async () =>
                {
                    // Reset inside the loop task so a Stop issued just before this Start, as
                    // Trigger does, does not end the new loop at once.
                    stop = false;

                    while (gate == 1 && stop == false && IsCurrentLoop())
                    {
                        using (cancellationTokenSource = new CancellationTokenSource())
                        {
                            IsWorking = true;

                            try
                            {
                                await action(cancellationTokenSource.Token);
                                if (IsCurrentLoop())
                                    Interlocked.Exchange(ref gate, 0);

                                continue;
                            }
                            catch (TaskCanceledException)
                            {
                                if (IsCurrentLoop())
                                    Interlocked.Exchange(ref gate, 0);
                            }
                            catch (Exception exception)
                            {
                                try
                                {
                                    onFail(exception);
                                }
                                catch
                                {
                                    // ignored
                                }
                            }

                            try
                            {
                                await Task.Delay(retryInterval, cancellationTokenSource.Token);
                                continue;
                            }
                            catch (TaskCanceledException)
                            {
                                if (IsCurrentLoop())
                                    Interlocked.Exchange(ref gate, 0);
                                continue;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                    if (IsCurrentLoop())
                    {
                        this.IsWorking = false;

                        resetEvent.Set();
                    }
                });
            }
        }

        public Task StopAndWait()
        {
            if (Stop())
            {
                // WaitOne blocks the calling thread until the loop exits, and the returned task is
                // already complete. When Stop found the gate closed, as after a successful run,
                // there is nothing to wait for.
                return Task.FromResult( resetEvent.WaitOne() );
            }

            return Task.FromResult( 0 );
        }

        public bool Stop()
        {
            stop = true;
            bool wasStopped = Interlocked.Exchange(ref gate, 0) == 1;
            
            // if stoped - finsih blocking iteration
            try
            {
                this.cancellationTokenSource?.Cancel();
            }
            catch
            {
            }

            return wasStopped;
        }

        /// <summary>
        /// Stop then Start restarts the loop at once; if the old loop has not exited yet both may
        /// run until the old one reaches its next loop check.
        /// </summary>
        public void Trigger()
        {
            //try ending current iteration (delay)
            this.Stop(); 
            
            
            //start/recharge the worker
            this.Start();
        }
    }
}
