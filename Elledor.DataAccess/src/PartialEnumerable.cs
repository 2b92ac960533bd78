/*
 * Lazily yields a window of a list, count items starting at startIndex, without copying; for
 * startIndex 2 and count 3 it yields items 2, 3 and 4.
 */
namespace Elledor.DataAccess {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public sealed class PartialEnumerable<T> : IEnumerable<T> {
        public PartialEnumerable(IList<T> source, int startIndex, int count) {
            this.start = startIndex;
            this.stop = startIndex + count;
            this.source = source;
        }

        private readonly IList<T> source;
        private readonly int start;
        private readonly int stop;

        IEnumerator<T> IEnumerable<T>.GetEnumerator() {
            // Bounds are checked on each enumeration against the list's current Count. A null
            // list, a negative count or a window past the end yields nothing instead of throwing.
            if (this.source != null && start <= stop && start >= 0 && stop <= source.Count) {
                for (int i = start; i < stop; i++) {
                    yield return source[i];
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return ((IEnumerable<T>)this).GetEnumerator();
        }
    }
}
