/*
 * Hands out NamedLock objects shared by name, where names match case-insensitively. GetLock
 * creates each lock on first request and calls AddRef on it; RemoveLock drops the dictionary
 * entry.
 */
using JALVIREX.Logger;
using System;
using System.Collections.Concurrent;

namespace JALVIREX.Core.Common {
    public class NamedLockManager {

        readonly ConcurrentDictionary<string, NamedLock> _lockDict = new ConcurrentDictionary<string, NamedLock>(StringComparer.InvariantCultureIgnoreCase);

        public NamedLock GetLock(string name) {
            // GetOrAdd and AddRef run under one monitor, so concurrent GetLock calls do both steps
            // in turn.
            lock (this) {
                var l = _lockDict.GetOrAdd(name, s => new NamedLock(name, this));
                l.AddRef();
                return l;
            }
        }

        public void RemoveLock(string name) {
            NamedLock old;
            _lockDict.TryRemove(name, out old);
        }
    }
}
