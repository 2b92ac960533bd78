using System;
namespace Elledor.License {

    /// <summary>
    /// Wrapper for an array that implements the <see cref="IDisposable"/>
    /// interface to clear the underlying array. <typeparamref name="T"/> does
    /// not have to implement the <see cref="IDisposable"/> interface.
    /// 
    /// For creation, use the provided implicit operator from an array of <typeparamref name="T"/>.
    /// </summary>
    public sealed class DisposableArray<T> : IDisposable
    {
        /// <summary>
        /// The array is kept by reference, not copied, so Dispose also clears what any holder of
        /// the array from the conversion operator sees.
        /// </summary>
        private readonly T[] array;

        /// <summary>
        /// Initializes the <see cref="DisposableArray{T}"/> instance
        /// using the specified source array.
        /// </summary>
        /// <param name="array">An array.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="array"/> is null.</exception>
        public DisposableArray(params T[] array)
        {
            // With params, a call with no arguments passes an empty array, so only an explicit
            // null reaches this throw.
            if (array == null)
            {
                throw new ArgumentNullException();
            }

            this.array = array;
        }

        #region IDisposable Members

        /// <summary>
        /// Implements the <see cref="IDisposable.Dispose()"/>
        /// method by clearing out the underlying array after
        /// disposing of all items that implement <see cref="IDisposable"/>.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < array.Length; i++)
            {
                // Value types such as int or byte never match here and are only reset; a null
                // reference slot does not match either.
                if(array[i] is IDisposable)
                {
                    ((IDisposable)array[i]).Dispose();
                }
                // After Dispose every slot holds default(T), so a second Dispose does not dispose
                // the same reference elements again.
                array[i] = default(T);
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Returns the underlying array for the specified instance.
        /// </summary>
        /// <param name="dArray">An instance.</param>
        /// <returns>The underlying array.</returns>
        public static implicit operator T[](DisposableArray<T> dArray)
        {
            // A null wrapper converts to null instead of throwing.
            if (dArray == null)
            {
                return null;
            }
            return dArray.array;
        }
        
        /// <summary>
        /// Returns a <see cref="DisposableArray{T}"/> instance.
        /// </summary>
        /// <param name="array">An array.</param>
        /// <returns>A new instance.</returns>
        public static implicit operator DisposableArray<T>(T[] array)
        {
            // A null array throws ArgumentNullException from the constructor.
            return new DisposableArray<T>(array);
        }

        #endregion
    }
}
