using System;

namespace Elledor.Common.Time.Desktop.Ui {
    /// <summary>
    /// Specifies whether an object has changed.
    /// </summary>
    public sealed class DirtyChangedEventArgs : EventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirtyChangedEventArgs"/> class.
        /// </summary>
        /// <param name="isDirty">if set to <see langword="true"/> then the object has changed.</param>
        public DirtyChangedEventArgs(bool isDirty) {
            // Fixed at construction; handlers cannot change the reported state.
            this.isDirty = isDirty;
        }

        readonly bool isDirty;
        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is dirty; otherwise, <see langword="false"/>.
        /// </value>
        public bool IsDirty {
            get { return isDirty; }
        }
    }
}
