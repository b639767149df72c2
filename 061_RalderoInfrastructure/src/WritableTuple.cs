/*
 * A pair whose two items can be changed after creation. The items are kept in an immutable Tuple
 * that each write replaces.
 */
using System;

namespace Raldero.Infrastructure {
    public class WritableTuple<T1, T2> {
        #region Private
        private Tuple<T1, T2> InternalTuple;
        #endregion

        #region Constructor
        public WritableTuple() {
            // Starts both items at their type defaults, such as 0 for int and null for string.
            InternalTuple = new Tuple<T1, T2>(default(T1), default(T2));
        }

        public WritableTuple(T1 item1, T2 item2) {
            InternalTuple = new Tuple<T1, T2>(item1, item2);
        }
        #endregion

        // the report sections write their choice lists as (number, text) pairs
        public static implicit operator WritableTuple<T1, T2>((T1, T2) tuple) => new WritableTuple<T1, T2>(tuple.Item1, tuple.Item2);

        #region Public Properties
        public T1 Item1 {
            get {
                return InternalTuple.Item1;
            }
            set {
                // Tuple items are read-only, so a write builds a new Tuple that keeps the other
                // item.
                InternalTuple = new Tuple<T1, T2>(value, InternalTuple.Item2);
            }
        }
        public T2 Item2 {
            get {
                return InternalTuple.Item2;
            }
            set {
                InternalTuple = new Tuple<T1, T2>(InternalTuple.Item1, value);
            }
        }
        #endregion

        #region Aliases
        /// <summary>
        /// First and Second go through Item1 and Item2, so both names see and change the same
        /// values.
        /// </summary>
        public T1 First {
            get {
                return Item1;
            }
            set {
                Item1 = value;
            }
        }

        public T2 Second {
            get {
                return Item2;
            }
            set {
                Item2 = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Pairs are equal when both items match by object.Equals; null or any other type is
        /// unequal.
        /// </summary>
        public override bool Equals(object obj) {
            var tuple = obj as WritableTuple<T1, T2>;

            return tuple != null &&
                   object.Equals(this.First, tuple.First) &&
                   object.Equals(this.Second, tuple.Second);
        }

        /// <summary>
        /// Uses Tuple's format, so a pair of 1 and "a" prints as (1, a).
        /// </summary>
        public override string ToString() {
            return InternalTuple.ToString();
        }

        public override int GetHashCode() {
            return InternalTuple.GetHashCode();
        }
        #endregion
    }
}
