/*
 * Holds one byte in the inherited RealValue, passed through xXorByte.XOR on every write and read
 * while xDataObject.UseXOR is set. Each write through Value flags the object modified, and
 * implicit conversions let plain bytes stand in for it.
 */
using UnityEngine;

namespace Velvero {
    //---------------------------------
    // xDataByte
    //---------------------------------
    public class xDataByte : xDataObject
    {
        public xDataByte(byte Value, bool Modify)
        {
            this.Value = Value;
            // Must come after the Value assignment, whose setter forces Modify to true; this
            // restores the caller's flag.
            this.Modify = Modify;
        }

        public byte Value
        {
            get
            {
                return (xDataObject.UseXOR)? xXorByte.XOR((byte)this.RealValue) : (byte)this.RealValue;
            }
            set
            {
                this.RealValue = (xDataObject.UseXOR) ? xXorByte.XOR(value) : value;
                this.Modify = true;
            }
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        public static implicit operator xDataByte(byte Value)
        {
            return new xDataByte(Value, true);
        }

        public static implicit operator byte(xDataByte Data)
        {
            // A null reference converts to 0 instead of throwing.
            return (Data == null) ? (byte)0 : Data.Value;
        }
    }

}
