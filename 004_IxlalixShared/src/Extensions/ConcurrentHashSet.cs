/*
 * A hash set guarded by a single reader-writer lock. Add, AddRange and Remove take the write lock
 * exclusively, while Count, Contains and enumeration share the read lock. Enumeration copies the
 * contents into a list under the read lock and iterates that copy. Callers therefore never hold
 * the lock while looping and never see changes made later. Dispose releases the lock, and after
 * that every member fails when it tries to enter it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixlalix.Shared.Extensions
{
    public class ConcurrentHashSet<T> : IEnumerable<T>, IDisposable
    {
        private readonly HashSet<T> _set = new HashSet<T>();
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        public bool Add(T item)
        {
            _lock.EnterWriteLock();
            try { return _set.Add(item); }
            finally { _lock.ExitWriteLock(); }
        }

        public void AddRange(IEnumerable<T> list)
        {
            // The incoming sequence is enumerated while the write lock is held, so a slow or lazy
            // source blocks all readers until it finishes.
            _lock.EnterWriteLock();
            try { _set.UnionWith(list); }
            finally { _lock.ExitWriteLock(); }
        }

        public int Count
        {
            get
            {
                _lock.EnterReadLock();
                try { return _set.Count; }
                finally { _lock.ExitReadLock(); }
            }
        }

        public bool Contains(T item)
        {
            _lock.EnterReadLock();
            try { return _set.Contains(item); }
            finally { _lock.ExitReadLock(); }
        }

        public bool Remove(T item)
        {
            _lock.EnterWriteLock();
            try { return _set.Remove(item); }
            finally { _lock.ExitWriteLock(); }
        }

        public void Dispose() => _lock.Dispose();

        public IEnumerator<T> GetEnumerator()
        {
            _lock.EnterReadLock();
            List<T> snapshot;
            try
            {
                snapshot = _set.ToList();
            }
            finally
            {
                _lock.ExitReadLock();
            }
            return snapshot.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
