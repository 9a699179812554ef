using System;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// One link of a chain of filters. Process handles an item and passes it on with
    /// ProcessNext: to the successor when there is one, otherwise to the termination action; the
    /// base Process passes every item on unchanged.
    /// </summary>
    public class Chain<T> : IDisposable
    {
        private Chain<T> successor;
        private Action<T> termination;

        /// <summary>
        /// Links next after this one and returns it, so chains are built left to right.
        /// </summary>
        public Chain<T> SetSuccessor(Chain<T> next)
        {
            successor = next;
            return next;
        }

        public void SetTermination(Action<T> action)
        {
            termination = action;
        }

        public virtual void Process(T item)
        {
            ProcessNext(item);
        }

        protected void ProcessNext(T item)
        {
            var next = successor;
            if (next != null)
                next.Process(item);
            else
                termination?.Invoke(item);
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Disposes this link and every link after it, first to last, and unlinks them.
        /// </summary>
        public void DisposeAllSuccessors()
        {
            var link = this;
            while (link != null)
            {
                var next = link.successor;
                link.successor = null;
                link.termination = null;
                link.Dispose();
                link = next;
            }
        }
    }

    /// <summary>
    /// A chain link that passes an item on only when EvaluateCondition is true for it.
    /// </summary>
    public abstract class BaseChainFilter<T> : Chain<T>
    {
        public abstract bool EvaluateCondition(T item);

        public override void Process(T item)
        {
            if (EvaluateCondition(item))
                ProcessNext(item);
        }
    }
}
