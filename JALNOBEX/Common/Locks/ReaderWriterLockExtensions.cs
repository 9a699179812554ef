using System;
using System.Threading;

namespace JALNOBEX.Common.Locks
{
    /// <summary>
    /// Takes the read or the write side of a ReaderWriterLockSlim for a using block: the lock is
    /// held until the returned object is disposed.
    /// </summary>
    public static class ReaderWriterLockExtensions
    {
        public static IDisposable Read(this ReaderWriterLockSlim locker)
        {
            locker.EnterReadLock();
            return new Releaser(locker.ExitReadLock);
        }

        public static IDisposable Write(this ReaderWriterLockSlim locker)
        {
            locker.EnterWriteLock();
            return new Releaser(locker.ExitWriteLock);
        }

        private sealed class Releaser : IDisposable
        {
            private Action exit;

            public Releaser(Action exit)
            {
                this.exit = exit;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref exit, null)?.Invoke();
            }
        }
    }
}
