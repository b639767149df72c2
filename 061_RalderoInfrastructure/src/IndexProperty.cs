/*
 * Keeps items of a reference type under integer keys in a dictionary, and reads them through an
 * indexer that never throws for a missing key. A list built from a sequence gets keys 0, 1, 2 in
 * enumeration order, so three items sit at keys 0 to 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Raldero.Infrastructure {
    public class IndexProperty<T> where T : class {
        #region Private Data Members
        private Dictionary<int, T> internalList;
        #endregion

        #region Constructors
        public IndexProperty() {
            this.internalList = new Dictionary<int, T>();
        }

        public IndexProperty(int capacity) {
            this.internalList = new Dictionary<int, T>(capacity);
        }

        public IndexProperty(IEnumerable<T> collection) {
            this.internalList = new Dictionary<int, T>(collection.Count());
            int index = 0;
            foreach (var item in collection)
                this.internalList.Add(index++, item);
        }

        public IndexProperty(Dictionary<int, T> collection) {
            this.internalList = new Dictionary<int, T>(collection);
        }
        #endregion

        #region Indexer
        /// <summary>
        /// Reading an absent key gives null. Writing adds the key or replaces its item, so keys
        /// need not be contiguous.
        /// </summary>
        public T this[int index] {
            get {
                if (!this.internalList.ContainsKey(index))
                    return null;

                return this.internalList[index];

            }
            set {
                if (this.internalList.ContainsKey(index))
                    this.internalList[index] = value;
                else
                    this.internalList.Add(index, value);
            }
        }
        #endregion
    }
}
