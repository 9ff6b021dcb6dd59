/*
 * Wraps a Stack in a container where every member brackets access to DB between xLock.Lock and
 * xLock.Unlock, and sends unexpected exceptions to Error instead of throwing. Push, Pop and Clear
 * set the Modify flag, and Values uses it to decide whether its cached array snapshot must be
 * rebuilt. Get and the indexer read through that snapshot, so indexes count from the top of the
 * stack.
 */
using System;
using System.Collections.Generic;

namespace Velvero
{
    /////////////////////////////////////////////////////////////////////////////////////
    // safe Stack container class xSafeStack
    /////////////////////////////////////////////////////////////////////////////////////
    public class xSafeStack<TValue> : xObject
    {
        /// <summary>
        /// Set only by Push, Pop and Clear; tells Values its cached Array is stale.
        /// </summary>
        private bool Modify = false;
        /// <summary>
        /// Snapshot of DB, shared by every Values caller until the next change.
        /// </summary>
        private TValue[] Array = null;

        public Stack<TValue> DB
        {
            get;
            private set;
        }

        public TValue this[int Index]
        {
            get { return Get(Index); }
        }

        public int Count
        {
            get
            {
                xLock.Lock(DB);
                try
                {
                    return DB.Count;
                }
                catch(Exception e)
                {
                    Error(e);
                    // A failure reads as an empty stack.
                    return 0;
                }
                finally
                {
                    xLock.Unlock(DB, true);
                }
            }
        }

        public TValue[] Values
        {
            get
            {
                xLock.Lock(DB);
                try
                {
                    // Rebuilds when the stack changed or on the first read; otherwise the same
                    // array instance is returned.
                    if(Modify || Array == null)
                    {
                        Modify = false;
                        Array = new TValue[DB.Count];

                        int i = 0;
                        // Stack enumeration runs from top to bottom, so after pushing 1, 2 and 3
                        // the snapshot is [3, 2, 1].
                        foreach(var item in DB)
                            Array[i++] = item;
                    }

                    return Array;
                }
                catch(Exception e)
                {
                    Error(e);
                    return null;
                }
                finally
                {
                    xLock.Unlock(DB, true);
                }
            }
        }

        public xSafeStack()
        {
            DB = new Stack<TValue>();
        }

        public void Push(TValue Value)
        {
            xLock.Lock(DB);
            try
            {
                DB.Push(Value);
                Modify = true;
            }
            catch(Exception e)
            {
                Error(e);
            }
            finally
            {
                xLock.Unlock(DB, true);
            }
        }

        public TValue Pop()
        {
            xLock.Lock(DB);
            try
            {
                TValue Value = DB.Pop();
                Modify = true;
                return Value;
            }
            catch(InvalidOperationException)
            {
                // Popping an empty stack throws InvalidOperationException, which yields
                // default(TValue) without calling Error.
                return default(TValue);
            }
            catch(Exception e)
            {
                Error(e);
                return default(TValue);
            }
            finally
            {
                xLock.Unlock(DB, true);
            }
        }

        public TValue Get(int Index)
        {
            xLock.Lock(DB);
            try
            {
                // Takes the lock here and again inside Values; an index outside the snapshot
                // throws IndexOutOfRangeException, which the general handler reports and turns
                // into default(TValue).
                return Values[Index];
            }
            catch(KeyNotFoundException)
            {
                return default(TValue);
            }
            catch(Exception e)
            {
                Error(e);
                return default(TValue);
            }
            finally
            {
                xLock.Unlock(DB, true);
            }
        }

        public void Clear()
        {
            xLock.Lock(DB);
            try
            {
                DB.Clear();
                Modify = true;
            }
            catch(Exception e)
            {
                Error(e);
            }
            finally
            {
                xLock.Unlock(DB, true);
            }
        }

    } // class xSafeStack

}
