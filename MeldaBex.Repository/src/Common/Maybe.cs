/*
 * Wraps zero or one value as a sequence, so callers run actions or enumerate instead of checking
 * for null. The constructor is private, so Some and None are the only ways to build one, and each
 * holds an array of at most one item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MeldaBex.Utilities.Extensions;

namespace MeldaBex.Repository.Common
{
    public class Maybe<T> : IEnumerable<T>
    {
        private IList<T> _item;

        private Maybe(IList<T> item)
        {
            _item = item;
        }

        public T Value
        {
            get
            {
                // With at most one item, the loop leaves the sole value, or default(T) when the
                // Maybe is empty.
                T value = default(T);
                _item.ForEach(v => value = v);

                return value;
            }
        }

        public bool HasValue
        {
            get { return _item.Count > 0; }
        }

        public void Do(Action<T> action)
        {
            _item.ForEach(action);
        }

        public void WhenNoneDo(Action action)
        {
            if (_item.Count == 0)
            {
                action.Invoke();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _item.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _item.GetEnumerator();
        }

        public static Maybe<T> Some(T value)
        {
            // A null value gives None, so Some never holds null.
            if (value != null)
            {
                return new Maybe<T>(new T[] { value });
            }
            else
            {
                return Maybe<T>.None();
            }
        }

        public static Maybe<T> None()
        {
            return new Maybe<T>(new T[] { });
        }
    }
}
