/*
 * Holds CommandTimers keyed by Id and owns them: Remove and Clear stop and dispose timers, and
 * Dispose disposes all of them. Add subscribes to each timer's TimerStateChanged and re-raises it
 * as the collection's own event, so one listener can follow every timer. Ids must be unique, and
 * the indexer returns null for an unknown id. After Dispose the dictionary is null, and every
 * member that checks it throws ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
namespace Elledor.App.Command.Timers {
    public delegate void TimerCollectionEventHandler(object sender, TimerCollectionEventArgs e);

    /// <summary>
    /// Represents a collection of timers
    /// </summary>
    public class TimerCollection : ICollection<CommandTimer>, IDisposable {
        public event TimerCollectionEventHandler TimerAdded;
        public event TimerCollectionEventHandler TimerRemoved;
        public event CommandTimerEventHandler TimerStateChanged;
        public event EventHandler CollectionCleared;

        /// <summary>
        /// Keys come from CommandTimer.Id at Add time; Id has a private setter and is assigned only
        /// in the constructor, so a key always equals its timer's Id.
        /// </summary>
        private Dictionary<int, CommandTimer> _timers =
            new Dictionary<int, CommandTimer>();

        public TimerCollection() {
        }

        /// <summary>
        /// The finalizer passes false, which does nothing; timers are released only by an explicit
        /// Dispose.
        /// </summary>
        ~TimerCollection() { Dispose(false); }

        /// <summary>
        /// An unknown id yields null instead of a KeyNotFoundException.
        /// </summary>
        public CommandTimer this[int id] {
            get {
                if(_timers == null)
                    throw new ObjectDisposedException(typeof(TimerCollection).ToString());
                return _timers.ContainsKey(id) ? _timers[id] : null;
            }
        }


        #region ICollection Members
        public void Add(CommandTimer item) {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());

            // A duplicate id throws instead of replacing the stored timer; a null item throws
            // NullReferenceException here.
            if (_timers.ContainsKey(item.Id))
                throw new System.ArgumentException("Another timer with the same ID already belongs to the collection.");

            _timers[item.Id] = item;
            // The handler is detached in Remove and Dispose. TimerAdded fires only after the timer
            // is stored, so handlers can already look it up by id.
            item.TimerStateChanged += new CommandTimerEventHandler(TimerStateChangedHandler);

            if(TimerAdded != null) 
                TimerAdded.Invoke(this, new TimerCollectionEventArgs(item));
        }

        public void Clear() {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());

            foreach(CommandTimer timer in _timers.Values) {
                // Stopping before disposal lets a running timer report Aborted through the
                // collection's TimerStateChanged while the handler is still attached.
                timer.Stop();
                timer.Dispose();
            }

            // Raised while the dictionary still holds the disposed timers, so handlers can
            // enumerate them but Start on any of them throws.
            if(CollectionCleared != null)
                CollectionCleared.Invoke(this, System.EventArgs.Empty);

            _timers.Clear();
        }

        public bool Contains(CommandTimer item) {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());
            return _timers.ContainsKey(item.Id);
        }

        public bool Contains(int id) {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());
            return _timers.ContainsKey(id);
        }

        public void CopyTo(CommandTimer[] array, int arrayIndex) {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());
            if(array == null)
                throw new System.ArgumentNullException("array");
            // The index must lie inside the array, so a zero-length array throws even when Count
            // is 0.
            if(arrayIndex < 0 || array.Length <= arrayIndex)
                throw new System.ArgumentOutOfRangeException("arrayIndex", "The index is outside the bounds of the array.");
            // An array of length 5 with arrayIndex 3 has room for 2, so a collection of 3 timers
            // throws here.
            if(array.Length - arrayIndex < Count)
                throw new System.ArgumentException("The array cannot hold all of the elements at the specified index.");

            _timers.Values.CopyTo(array, arrayIndex);
        }

        public int Count {
            get {
                if(_timers == null)
                    throw new ObjectDisposedException(typeof(TimerCollection).ToString());
                return _timers.Count;
            }
        }

        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unlike Clear and Remove, this neither stops timers nor raises TimerRemoved or
        /// CollectionCleared; each timer is unhooked and then disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(disposing) {
                if(_timers != null) {
                    foreach(CommandTimer timer in _timers.Values) {
                        timer.TimerStateChanged -= new CommandTimerEventHandler(TimerStateChangedHandler);
                        timer.Dispose();
                    }

                    _timers.Clear();
                    _timers = null;

                    TimerAdded = null;
                    TimerRemoved = null;
                    CollectionCleared = null;
                }
            }
        }

        /// <summary>
        /// As an iterator, the disposed check runs on the first MoveNext, not when GetEnumerator is
        /// called; adding or removing timers during enumeration makes the dictionary enumerator
        /// throw InvalidOperationException.
        /// </summary>
        IEnumerator<CommandTimer> IEnumerable<CommandTimer>.GetEnumerator() {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());

            foreach(CommandTimer commandTimer in _timers.Values)
                yield return commandTimer;

            yield break;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());

            foreach(CommandTimer commandTimer in _timers.Values)
                yield return commandTimer;

            yield break;
        }

        bool ICollection<CommandTimer>.IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Only the Id is used, so a different timer object with the same Id removes the stored
        /// one.
        /// </summary>
        public bool Remove(CommandTimer item) {
            return Remove(item.Id);
        }

        public bool Remove(int id) {
            if(_timers == null)
                throw new ObjectDisposedException(typeof(TimerCollection).ToString());
            // An unknown id returns false without raising TimerRemoved.
            if(!_timers.ContainsKey(id))
                return false;

            CommandTimer timer = _timers[id];
            // Stop runs while the handler is still attached, so listeners receive Aborted before
            // the timer is unhooked.
            timer.Stop();
            timer.TimerStateChanged -= new CommandTimerEventHandler(TimerStateChangedHandler);

            // The timer leaves the dictionary before TimerRemoved fires; the finally disposes it
            // even if a handler throws, and that exception still propagates.
            _timers.Remove(id);

            try {
                if(TimerRemoved != null)
                    TimerRemoved.Invoke(this, new TimerCollectionEventArgs(timer));
            }
            finally {
                timer.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Re-raised with the collection as sender; the timer itself stays reachable through
        /// e.Timer.
        /// </summary>
        void TimerStateChangedHandler(object sender, CommandTimerEventArgs e) {
            if(TimerStateChanged != null)
                TimerStateChanged.Invoke(this, e);
        }
        #endregion
    }

    /// <summary>
    /// Event arguments for an event handler that catches events on a timer collection
    /// </summary>
    public class TimerCollectionEventArgs : System.EventArgs {
        public TimerCollectionEventArgs(CommandTimer timer) {
            Timer = timer;
        }

        public CommandTimer Timer { get; private set; }
    }
}
