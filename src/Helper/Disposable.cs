/*
 * Base class that gives subclasses the standard dispose pattern. Dispose and the finalizer both
 * route through Dispose(bool), which, under a lock, runs the Disposing hook, disposes the lazily
 * created component container only on explicit disposal, marks the object disposed and then runs
 * the Disposed hook.
 */
using System;
using System.ComponentModel;

namespace Clarity.Framework.Helper
{
    public abstract class Disposable : IDisposable
    {
        private bool _disposed = false;
        private readonly object _locker = new();
        private readonly Lazy<Container> _container = new(() => new Container());

        protected Disposable()
        {

        }

        protected virtual IContainer Container => _container.Value;

        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (_disposed == false)
            {
                lock (_locker)
                {
                    OnDisposing();
                    // From the finalizer disposing is false, so the container is left alone.
                    if (disposing)
                    {
                        // Reading Value creates the container if nothing has used it yet, then
                        // disposes it.
                        _container.Value.Dispose();
                    }
                    _disposed = true;
                    OnDisposed();
                }
            }
        }

        protected void OnDisposing()
        {
            Disposing();
        }

        protected void OnDisposed()
        {
            Disposed();
        }

        public virtual void Disposing() { }
        public virtual void Disposed() { }

        ~Disposable()
        {
            Dispose(false);
        }

    }
}
