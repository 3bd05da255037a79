/*
 * Runs the given action on the stored object the first time Dispose is called. Later calls do
 * nothing, because both fields are cleared.
 */
using System;

namespace Autodesk.Windows {
    internal sealed class ManagedDisposable<T> : IDisposable {
        public ManagedDisposable( Action<T> action, T obj ) {
            _action = action;
            _obj = obj;
        }

        public void Dispose() {
            if (_action == null)
                return;

            _action( _obj );

            _action = null;
            _obj = default;
        }

        private Action<T> _action;
        private T _obj;
    }
}
