/*
 * Keeps a list of items, each tied to an order id, in a JSON file through Storage. AddData and
 * RemoveData change the in-memory list and then save the whole list at once. GetAllData hands out
 * the live list, so callers who change it must call Save themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Resto.Front.Api.CallaZa
{
    public class ListStorage<T> where T : IStorageItem
    {

        private Storage<List<T>> storage;
        public ListStorage(string filename)
        {
            storage = new Storage<List<T>>(filename);
        }

        public void AddData(T item)
        {
            storage.GetData().Add(item);
            storage.Save();
        }
        public void RemoveData(Guid OrderId)
        {
            // Removes every item with that order id; an id with no items leaves the list as it was
            // but still saves.
            storage.GetData().RemoveAll(a => a.OrderId == OrderId);
            storage.Save();
        }

        /// <summary>
        /// Returns the last match in list order, which is the most recently added one. For example,
        /// two items added for one order give the second. With no match it gives default(T).
        /// </summary>
        internal T GetData(Guid orderId, Func<T, bool> additionalPredicate = null)
        {
            var data = storage.GetData().Where(a => a.OrderId == orderId);
            if (additionalPredicate != null) data = data.Where(additionalPredicate);
            return data.LastOrDefault();
        }

        internal List<T> GetAllData()
        {
            return storage.GetData();
        }

        internal void Save()
        {
            storage.Save();
        }

        internal void RemoveAllData()
        {
            storage.RemoveAllData();
        }
    }
}
