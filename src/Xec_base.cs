/*
 * Gives every entity a process-wide unique numeric ID, a name and a child table, and builds
 * network entities on top of that. Each xNetwork copies the shared IV and key strings into its own
 * byte arrays when it is constructed, so SetCryptogram only affects networks created afterwards,
 * while SetDataCryptogram and SetDataCryptogramKey change one instance. SetSocketOption sets
 * buffers, blocking, address reuse, Nagle and linger behaviour, and picks a send interval by role
 * and protocol. Log writes through xDebug, while Print, Warning and Error write colored lines to
 * the console, the last two with an extra caller-position field.
 */
using System;
using System.Text;
using System.Net.Sockets;

namespace Velvero {
    //---------------------------------------------------------//
    // Xec Entity
    //---------------------------------------------------------//
    public class xEntity : xObject {
        public const ulong MAX_ID = 0xFFFFFFFFFFFFFFFF;
        /// <summary>
        /// Zero marks "no entity"; UniqueID does not hand it out, because it increments the counter
        /// before returning it.
        /// </summary>
        public const ulong NULL_ID = 0;

        public bool Enable = false;

        // common
        public ulong ID;
        public string Name;

        protected static object sLock = new object();
        static ulong sUniqueID = 0L;

        /// <summary>
        /// The lock keeps concurrent constructors from getting the same value, and the
        /// pre-increment gives the first entity 1, the second 2, and so on.
        /// </summary>
        protected static ulong UniqueID {
            get {
                lock (sLock) {
                    return ++sUniqueID;
                }
            }
        }

        public object Parent { get; protected set; }
        public xSafeDictionary<uint, xObject> Children { get; private set; }


        public xEntity() {
            ID = UniqueID;
            // Name is the short type name, for example "xNetwork" for a network built with the
            // default constructor.
            Name = GetType().Name;
            Children = new xSafeDictionary<uint, xObject>();
        }

        public xEntity(string Name) {
            ID = UniqueID;
            this.Name = Name;
            Children = new xSafeDictionary<uint, xObject>();
        }
    }

    //---------------------------------------------------------//
    // Xec Network
    //---------------------------------------------------------//  
    public class xNetwork : xEntity {
        public const ushort MAX_SEND_SOCKET_BUFFER = 8192;
        public const ushort MAX_RECV_SOCKET_BUFFER = 8192;

        public const double SERVER_SEND_FREQ = 0.02;
        public const double CLIENT_SEND_FREQ = 0.05;

        public const ushort MAX_PORT = 0xFFFF;

        protected static ulong sSendBytes = 0;
        protected static ulong sRecvBytes = 0;

        private static string sDataIVHex = "0123456789ABCDEF";
        private static string sDataKeyHex = "0123456789ABCDEF0123456789ABCDEF";

        private static byte[] sDataIV = new byte[16];
        private static byte[] sDataKey = new byte[32];

        protected string DataIVHex = "0123456789ABCDEF";
        protected string DataKeyHex = "0123456789ABCDEF0123456789ABCDEF";

        public string ShortName { get; protected set; }
        public double SendFreq { get; protected set; }

        public byte[] DataIV { get; set; }
        public byte[] DataKey { get; set; }

        /// <summary>
        /// Changes only the defaults that later constructors read, and existing instances keep
        /// their own IV and key. Each character is turned into bytes with the platform default
        /// encoding rather than parsed as hex.
        /// </summary>
        public static void SetCryptogram(string DataIVHex, string DataKeyHex) {
            sDataIVHex = DataIVHex;
            sDataKeyHex = DataKeyHex;

            sDataIV = System.Text.Encoding.Default.GetBytes(DataIVHex);
            sDataKey = System.Text.Encoding.Default.GetBytes(DataKeyHex);

        }

        public void SetDataCryptogram(string DataIVHex, string DataKeyHex) {
            this.DataIVHex = DataIVHex;
            this.DataKeyHex = DataKeyHex;

            this.DataIV = System.Text.Encoding.Default.GetBytes(DataIVHex);
            this.DataKey = System.Text.Encoding.Default.GetBytes(DataKeyHex);
        }

        public void SetDataCryptogramKey(string DataKeyHex) {
            this.DataKeyHex = DataKeyHex;
            // Only the key is replaced, and the instance IV stays as it was set before.
            this.DataKey = System.Text.Encoding.Default.GetBytes(DataKeyHex);
        }

        public xNetwork() {
            // This runs after xEntity() has assigned ID and Name, and ToString yields the
            // namespace-qualified type name, unlike Name.
            ShortName = GetType().ToString();
            SetDataCryptogram(sDataIVHex, sDataKeyHex);
        }

        public xNetwork(string Name, string ShortName) : base(Name) {
            this.ShortName = ShortName;
            SetDataCryptogram(sDataIVHex, sDataKeyHex);
        }


        /// <summary>
        /// Call this before Bind or Listen, since ReuseAddress only affects later binding. A socket
        /// that is neither TCP nor UDP keeps the earlier SendFreq, which starts at zero.
        /// </summary>
        protected void SetSocketOption(Socket Socket, bool Server, bool Blocking) {

            Socket.SendBufferSize = MAX_SEND_SOCKET_BUFFER;
            Socket.ReceiveBufferSize = MAX_RECV_SOCKET_BUFFER;
            Socket.Blocking = Blocking;

            Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            if (Socket.ProtocolType == ProtocolType.Tcp) {

                // Turns off Nagle coalescing so small packets are sent without waiting.
                Socket.NoDelay = true;

                if (Server) {
                    // Close then blocks for up to 3 seconds while pending data is sent.
                    Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, new LingerOption(true, 3));
                    SendFreq = SERVER_SEND_FREQ;
                }
                else {
                    Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, new LingerOption(true, 3));
                    SendFreq = CLIENT_SEND_FREQ;
                }
            }
            else if (Socket.ProtocolType == ProtocolType.Udp) {

                if (Server)
                    SendFreq = SERVER_SEND_FREQ;
                else
                    SendFreq = CLIENT_SEND_FREQ;
            }
        }

        protected override void Log(params object[] Values) {
            // Each line has the form "time|ShortName|ID> message".
            xDebug.Log(xDebug.eLogLevel.Release,
                string.Format("{0}|{1}|{2}> {3}", xTime.GmtNowToString(), ShortName, ID, xObject.ValueToString(Values)));
        }

        protected override void Print(params object[] Values) {
            xConsole.WriteColor(
                string.Format("{0}|{1}|{2} > {3}", xTime.GmtNowToString(), ShortName, ID, xObject.ValueToString(Values)),
                ConsoleColor.White, ConsoleColor.Black);
        }

        protected override void Warning(params object[] Values) {
            xConsole.WriteColor(
                string.Format("{0}|{1}|{2}|{3} > {4}", xTime.GmtNowToString(), ShortName, ID, xDebug.CallFunctionPos(2, false), xObject.ValueToString(Values)),
                ConsoleColor.Yellow, ConsoleColor.Black);
        }

        protected override void Error(params object[] Values) {
            xConsole.WriteColor(
                string.Format("{0}|{1}|{2}|{3} > {4}", xTime.GmtNowToString(), ShortName, ID, xDebug.CallFunctionPos(2, false), xObject.ValueToString(Values)),
                ConsoleColor.Red, ConsoleColor.Black);
        }
    }
}
