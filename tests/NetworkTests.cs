/*
 * Tests xEntity IDs and names, and xNetwork's key setup and socket options through TestNetwork.
 * SetCryptogram is static and sets the keys that new instances start with, so the key test sets
 * fixed keys back in finally for other tests.
 */
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Velvero.Tests {
    public class NetworkTests {
        [Fact]
        public void EntitiesGetRisingIDsAndTheirTypeName() {
            xEntity First = new xEntity();
            xEntity Second = new xEntity("Named");

            // IDs rise with each new entity, and an entity built without a name takes its type
            // name.
            Assert.True(Second.ID > First.ID);
            Assert.Equal("xEntity", First.Name);
            Assert.Equal("Named", Second.Name);
        }

        [Fact]
        public void CryptogramsSetTheKeys() {
            try {
                xNetwork.SetCryptogram("IV0", "KEY0");
                TestNetwork Network = new TestNetwork();
                // Keys are compared as the bytes of Encoding.Default.
                Assert.Equal(Encoding.Default.GetBytes("IV0"), Network.DataIV);
                Assert.Equal(Encoding.Default.GetBytes("KEY0"), Network.DataKey);

                // The instance setters change only this network. SetDataCryptogram sets both IV
                // and key, then SetDataCryptogramKey replaces the key alone, so the IV stays "IV1"
                // and the key becomes "KEY2".
                Network.SetDataCryptogram("IV1", "KEY1");
                Network.SetDataCryptogramKey("KEY2");
                Assert.Equal(Encoding.Default.GetBytes("IV1"), Network.DataIV);
                Assert.Equal(Encoding.Default.GetBytes("KEY2"), Network.DataKey);
            }
            finally {
                xNetwork.SetCryptogram("0123456789ABCDEF", "0123456789ABCDEF0123456789ABCDEF");
            }
        }

        [Fact]
        public void SocketOptionsSetLingerAndTheSendFrequency() {
            TestNetwork Network = new TestNetwork();
            using (Socket Server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
                // A server TCP socket gets linger enabled for 3 seconds and SERVER_SEND_FREQ. A
                // client TCP socket gets NoDelay and CLIENT_SEND_FREQ.
                Network.Configure(Server, true);
                Assert.True(Server.LingerState.Enabled);
                Assert.Equal(3, Server.LingerState.LingerTime);
                Assert.Equal(xNetwork.SERVER_SEND_FREQ, Network.SendFreq);
            }
            using (Socket Client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
                Network.Configure(Client, false);
                Assert.True(Client.NoDelay);
                Assert.Equal(xNetwork.CLIENT_SEND_FREQ, Network.SendFreq);
            }
            using (Socket Udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)) {
                // A UDP socket still takes the send frequency for its role. Linger and NoDelay are
                // not checked for it.
                Network.Configure(Udp, true);
                Assert.Equal(xNetwork.SERVER_SEND_FREQ, Network.SendFreq);
            }
        }
    }
}
