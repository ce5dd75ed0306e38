/*
 * A queue that holds at most Limit items by dropping the oldest item whenever an Enqueue would go
 * past the limit.
 */
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public class FixedSizeQueue<T> : Queue<T>
    {
        private int limit = -1;
        public int Limit
        {
            set { limit = value; }
            get { return limit; }
        }

        public FixedSizeQueue(int limit)
            : base(limit)
        {
            Limit = limit;
        }

        /// <summary>
        /// This hides Queue&lt;T&gt;.Enqueue instead of overriding it, so the limit applies only to
        /// calls made through a FixedSizeQueue&lt;T&gt; reference. For example, with Limit 100 and
        /// 100 items queued, one more Enqueue dequeues the oldest item first.
        /// </summary>
        public new void Enqueue(T item)
        {
            if (Count >= Limit)
            {
                Dequeue();
            }

            base.Enqueue(item);
        }
    }
}
