/*
 * Declares a string-to-string table on xSafeDictionary and a minimal enumerator that steps through
 * an array by index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velvero {

    #region xSafeStringTable

        // Table
        public class xSafeStringTable : xSafeDictionary<string, string>
        {
            public xSafeStringTable()
            {
                ;
            }
        }

    #endregion

    #region xEnumerator

        public class xEnumerator<T> : IEnumerator
        {
            T[] Items = null;
            /// <summary>
            /// Starts before the first element, so for a 3-item array MoveNext returns true at
            /// positions 0, 1 and 2, then false at 3.
            /// </summary>
            int Position = -1;

            public xEnumerator(T[] List)
            {
                this.Items = List;
            }

            public void Reset()
            {
                Position = -1;
            }

            public bool MoveNext()
            {
                // Position keeps rising on calls past the end, so MoveNext stays false until
                // Reset.
                Position++;
                return (Position < Items.Length);
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public T Current
            {
                get
                {
                    // Reading at -1 or past the end turns the index error into
                    // InvalidOperationException.
                    try
                    {
                        return Items[Position];
                    }
                    catch (IndexOutOfRangeException)
                    {
                        throw new InvalidOperationException();
                    }
                }
            }
        }
    #endregion
}
