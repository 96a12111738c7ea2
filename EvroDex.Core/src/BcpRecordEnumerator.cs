/*
 * Walks a snapshot list of record values for foreach over BcpRecord, starting before the first
 * item; Reset returns it there.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvroDex.Core
{
    public class BcpRecordEnumerator : IEnumerator
    {
        private readonly IList<BcpRecordValue> _values;

        private int position = -1;

        public BcpRecordEnumerator(IList<BcpRecordValue> values)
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

        public BcpRecordValue Current 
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
                    // shows the raw zero-based position, which is -1 before the first MoveNext.
                    throw new InvalidOperationException(string.Format("The index {0} cannot be accessed", position), ex);
                }
            } 
        }

        public bool MoveNext()
        {
            // Keeps counting past the end, so Current stays out of range after MoveNext returns
            // false.
            position++;
            return (position < _values.Count);
        }

        public void Reset()
        {
            position = -1;
        }
    }
}
