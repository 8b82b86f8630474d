/*
 * Pairs a key with a sequence of elements to implement IGrouping, so a group can be built directly
 * from a chosen key and values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.CommonControls.Grouping
{
    public class Grouping<TKey, TElement> : IGrouping<TKey, TElement>
    {
        private readonly TKey key;
        private readonly IEnumerable<TElement> values;
        public Grouping(TKey key, IEnumerable<TElement> values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            this.key = key;
            // The sequence is stored, not copied, so enumeration reflects later changes and reruns
            // deferred queries.
            this.values = values;
        }

        /// <summary>
        /// List arguments bind here and skip the null check, so enumerating a group made from a
        /// null list throws.
        /// </summary>
        public Grouping(TKey key, List<TElement> values)
        {
            this.key = key;
            this.values = values;
        }

        public TKey Key
        {
            get { return key; }
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
