/*
 * Wraps a signed byte in an xDataObject whose stored RealValue goes through xXorSByte.XOR when
 * UseXOR is set, and converts implicitly to and from plain sbyte; it also declares a string-keyed
 * table of xXorString.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Velvero
{
    /////////////////////////////////////////////////////////////////////////////////////
    // signed byte<->int8 class xDataSByte
    /////////////////////////////////////////////////////////////////////////////////////
    public class xDataSByte : xDataObject
    {
        public xDataSByte(sbyte Value, bool Modify)
        {
            this.Value = Value;
            // Must follow the Value assignment, since the setter forces Modify to true and this
            // line restores the caller's flag.
            this.Modify = Modify;
        }

        public sbyte Value
        {
            get { return UseXOR ? xXorSByte.XOR((sbyte)RealValue) : (sbyte)RealValue; }
            set
            {
                RealValue = UseXOR ? xXorSByte.XOR(value) : value;
                Modify = true;
            }
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public static implicit operator xDataSByte(sbyte Value)
        {
            return new xDataSByte(Value, true);
        }

        public static implicit operator sbyte(xDataSByte Data)
        {
            // A null wrapper converts to 0 instead of throwing.
            if(Data == null)
                return 0;

            return Data.Value;
        }

    } // class xDataSByte

    public class xXorStringTable : Dictionary<string, xXorString> { }

} // namespace Velvero
