using System.Net.Sockets;

namespace Velvero.Tests {
    // Opens xNetwork's protected socket setup to the tests.
    public class TestNetwork : xNetwork {
        public void Configure(Socket Socket, bool Server) {
            SetSocketOption(Socket, Server, true);
        }
    }
}
