/*
 * A List whose Dispose call disposes every element it holds at that moment.
 */
using System.Collections.Generic;


using System;

namespace BRIRONIX.BP.Object
{
    internal class DisposableList<T> : List<T>, IDisposable where T : IDisposable
    {
        #region IDisposable Support

        private bool disposedValue = false;

        /// <summary>
        /// The disposedValue flag makes repeat calls do nothing; items stay in the list after being
        /// disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (T item in this)
                    {
                        item.Dispose();
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
