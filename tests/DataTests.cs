/*
 * Tests xRemoteItem built from a row of text fields, from plain values or as a copy. Also tests
 * xDataByte and xDataSByte, which keep their value masked while stored and set Modify once
 * written. UseXOR is a static switch, so the second test turns it back on in finally for later
 * tests.
 */
using System;
using Xunit;

namespace Velvero.Tests {
    public class DataTests {
        [Fact]
        public void RemoteItemFromARowValuesOrACopy() {
            xXorStringTable Row = new xXorStringTable();
            Row["ITEM_TYPE"] = "1";
            Row["ITEM_ID"] = "20";
            // ATTR "x" is not numeric and shows as ATTR:0 in the text.
            Row["ITEM_ATTR"] = "x";
            // 5000000000 exceeds Int32, so the count must be held as a long, as the expected
            // "COUNT:5000000000" shows.
            Row["ITEM_CNT"] = "5000000000";

            xRemoteItem Item = new xRemoteItem(Row);

            Assert.Equal("[BaseItem] ID:20, TYPE:1, ATTR:0, COUNT:5000000000", Item.ToString());
            Assert.Equal(Item.ToString(), new xRemoteItem(1, 20, 0, 5000000000L).ToString());
            Assert.Equal(Item.ToString(), new xRemoteItem(Item).ToString());
            // Both copy sources reject null with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new xRemoteItem((xRemoteItem)null));
            Assert.Throws<ArgumentNullException>(() => new xRemoteItem((xXorStringTable)null));
        }

        [Fact]
        public void DataBytesAreStoredMaskedAndMarkedModified() {
            try {
                xDataByte Byte = new xDataByte(7, false);
                xDataSByte SByte = new xDataSByte(-7, false);
                Assert.Equal(7, (byte)Byte);
                Assert.Equal(-7, (sbyte)SByte);
                // Values passed at construction with false leave Modify unset, and assigning Value
                // sets it.
                Assert.False(Byte.Modify);
                Assert.False(SByte.Modify);

                Byte.Value = 8;
                SByte.Value = -8;
                Assert.True(Byte.Modify);
                Assert.True(SByte.Modify);

                // Read without the mask, the stored form shows.
                xDataObject.UseXOR = false;
                // With UseXOR off the masked stored form is returned, which differs from 8 and -8.
                Assert.NotEqual(8, Byte.Value);
                Assert.NotEqual(-8, SByte.Value);
                // A null reference converts to 0.
                Assert.Equal(0, (byte)(xDataByte)null);
                Assert.Equal(0, (sbyte)(xDataSByte)null);
            }
            finally {
                xDataObject.UseXOR = true;
            }
        }
    }
}
