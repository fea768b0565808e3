/*
 * Steps over the given array without copying it, starting before the first item. With two items,
 * MoveNext returns true, true, then false.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace framework.utilities {
    public class Enumerator<T> : IEnumerator {
        private T[] array;
        int position = -1;

        public Enumerator(T[] items) {
            array = items;
        }

        public bool MoveNext() {
            position++;
            return position < array.Length;
        }

        public void Reset() {
            position = -1;
        }

        object IEnumerator.Current { get { return Current; } }

        /// <summary>
        /// Reading Current before the first MoveNext or past the end turns the index error into
        /// InvalidOperationException.
        /// </summary>
        public T Current {
            get {
                try {
                    return array[position];
                }
                catch(IndexOutOfRangeException) {
                    throw new InvalidOperationException();
                }
            }
        }
    }
}
