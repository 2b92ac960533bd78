using System;
using System.Collections.Generic;

namespace Elledor.UIControls.Windows.Forms
{
    /// <summary>
    /// Container to simplify editing an object in situ and with dirty checking support.
    /// </summary>
    sealed class DirtyValue<T>
    {
        #region Fields

        /// <summary>
        /// Source is the baseline. Current only counts while isCurrentSet is true; otherwise Value
        /// reads the source.
        /// </summary>
        private T source;
        private T current;
        private bool isCurrentSet;
        private readonly Func<T, T> setter;

        #endregion

        /// <summary>
        /// Initializes the <see cref="DirtyValue&lt;T&gt;"/> class with <code>source</code> equal to <code>default(T)</code>.
        /// </summary>
        /// <param name="setter">Function to access to the current value on each set.</param>
        public DirtyValue(Func<T, T> setter) : this(default(T), setter) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirtyValue&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="source">The source value.</param>
        /// <param name="setter">Function to access to the current value on each set.</param>
        public DirtyValue(T source = default(T), Func<T, T> setter = null)
        {
            // Null setter means assigned values are stored unchanged.
            this.source = source;
            this.setter = setter;
        }

        #region Property

        /// <summary>
        /// Gets a value indicating whether this <see cref="DirtyValue&lt;T&gt;"/> is dirty, i.e.
        /// the current value has been set and is different from the source value.
        /// </summary>
        /// <value><c>true</c> if the value is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            // Setting a value equal to the source is not dirty. For example, with source 5,
            // assigning 7 makes it dirty, and assigning 5 afterwards makes it clean again.
            get { return isCurrentSet && !EqualityComparer<T>.Default.Equals(source, current); }
        }

        /// <summary>
        /// Resets the current value.
        /// </summary>
        public void Reset()
        {
            // Discards the edit, so Value falls back to the source.
            current = default(T);
            isCurrentSet = false;
        }

        /// <summary>
        /// Saves the current value to be the new source value.
        /// </summary>
        public void Save()
        {
            // Does nothing when no value was set, so the source is never overwritten with
            // default(T).
            if (isCurrentSet)
            {
                source = current;
                current = default(T);
                isCurrentSet = false;
            }
        }

        /// <summary>
        /// Gets or sets the source value of this data instance.
        /// </summary>
        /// <value>The source value.</value>
        public T Source
        {
            get { return source; }
            // Does not clear the current value; IsDirty is then compared against the new source.
            set { source = value; }
        }

        /// <summary>
        /// Gets or sets the current value of this data instance.
        /// </summary>
        /// <value>The current value.</value>
        public T Value
        {
            get
            { return (isCurrentSet ? current : source); }
            set
            {
                // The setter's result is what gets stored and compared, not the raw value.
                current = (setter == null ? value : setter(value));
                isCurrentSet = true;
            }
        }

        #endregion

        #region Operator

        /// <summary>
        /// Converter implicit from a <see cref="DirtyValue&lt;T&gt;"/> to a <typeparamref name="T"/> for the <see cref="DirtyValue&lt;T&gt;.Value"/>.
        /// </summary>
        /// <param name="v">The data instance.</param>
        /// <returns>The <see cref="DirtyValue&lt;T&gt;.Value"/> of the data instance.</returns>
        public static implicit operator T(DirtyValue<T> v) { return v.Value; }

        #endregion

    }
}
