/*
 * Walks a list of simple values for foreach over BcpArray, starting before the first item; Reset
 * returns it there.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvroDex.Core
{
    public class BcpArrayEnumerator : IEnumerator
    {
        private readonly IList<IBcpSimpleDatatype> _values;

        private int position = -1;

        public BcpArrayEnumerator(IList<IBcpSimpleDatatype> values)
        {
            _values = values;
        }

        object IEnumerator.Current 
        {
            get 
            { 
                return Current;
            }
        }

        public IBcpSimpleDatatype Current 
        {
            get 
            {
                try
                {
                    return _values[position];
                }
                catch (Exception ex)
                {
                    // Reading Current before MoveNext, or past the end, lands here; the message
                    // shows the 1-based index that the array's indexer uses.
                    throw new InvalidOperationException(string.Format("The index {0} cannot be accessed", (1 + position)), ex);
                }
            } 
        }

        public bool MoveNext()
        {
            // Keeps counting past the end, so Current stays out of range after MoveNext has
            // returned false.
            position++;
            return (position < _values.Count);
        }

        public void Reset()
        {
            position = -1;
        }
    }
}
