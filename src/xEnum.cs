/*
 * Gives index-based access to the declared values of enum type T, in the order Enum.GetValues
 * returns them.
 */
using System;

namespace Velvero
{
    /////////////////////////////////////////////////////////////////////////////////////
    // enum tool class xEnum<T>
    /////////////////////////////////////////////////////////////////////////////////////
    public static class xEnum<T>
    {
        public static int GetSize()
        {
            return Enum.GetValues(typeof(T)).Length;
        }

        public static T GetValue(int Index)
        {
            return (T)Enum.GetValues(typeof(T)).GetValue(Index);
        }

        public static int GetIndex(T Value)
        {
            Array EnumValues = Enum.GetValues(typeof(T));
            for(int i = 0; i < EnumValues.Length; ++i)
            if(EnumValues.GetValue(i).ToString() == Value.ToString())
                return i;

            return -1;
        }

    } // class xEnum
}
