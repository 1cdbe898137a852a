using System;
using System.Collections.Concurrent;

namespace SalesOrders
{
    /// <summary>
    /// Keeps the objects that a page hands back, so that the next GetObject reuses one instead of
    /// making a new one with the generator.
    /// </summary>
    public class ObjectPool<T>
    {
        private ConcurrentBag<T> objects = new ConcurrentBag<T>();
        private Func<T> objectGenerator;

        public ObjectPool(Func<T> objectGenerator)
        {
            this.objectGenerator = objectGenerator;
        }

        public T GetObject()
        {
            T item;
            return objects.TryTake(out item) ? item : objectGenerator();
        }

        public void PutObject(T item)
        {
            objects.Add(item);
        }
    }
}
