/*
 * Drives xNetworkManager against a GameServer.Server on a free loopback port, inside a scene built
 * the way a scene file would be. Each test clears the scene, picks a port, may start the server
 * and builds the Managers object. It then calls Request and plays frames until the manager's State
 * returns to Idle. Dispose stops the server when a test started one, which releases the port
 * between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Velvero.Tests {
    // Requests through xNetworkManager to the stand-in game server, in a scene of the stand-in engine.
    public class NetworkManagerTests : IDisposable {
        string Prefix;
        GameServer.Server Server;
        xNetworkManager Manager;
        xRemoteMethod Method;

        public NetworkManagerTests() {
            StandIn.ClearScene();
            // Port 0 lets the system pick a free port. The listener is stopped at once and only
            // the number is kept for the server prefix.
            TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
            Free.Start();
            Prefix = "http://127.0.0.1:" + ((IPEndPoint)Free.LocalEndpoint).Port + "/";
            Free.Stop();
        }

        public void Dispose() {
            if (Server != null)
                Server.Stop();
        }

        void StartServer() {
            Server = new GameServer.Server(Prefix);
            Server.Start();
        }

        // The scene a scene file would hold: connection, manager with its dialogs, remote methods.
        void BuildScene(bool WithConnection) {
            GameObject Managers = new GameObject("Managers");
            if (WithConnection)
                Managers.AddComponent<xUnityHttpConnection>().Url = Prefix.TrimEnd('/');
            Manager = Managers.AddComponent<xNetworkManager>();
            Manager.ReconnectDlg = new GameObject("ReconnectDlg").AddComponent<xUIView>();
            Manager.RequestingDlg = new GameObject("RequestingDlg").AddComponent<xUIView>();
            Method = Managers.AddComponent<xRemoteMethod>();
            Method.ControllerName = "Item";
            Method.Name = "List";
            // PKIDType 2 makes PKID count up by one per request, as the PKID test shows.
            Method.PKIDType = 2;
            // A second method that the server answers with 404 Not Found, as the retry test
            // checks.
            xRemoteMethod Missing = Managers.AddComponent<xRemoteMethod>();
            Missing.ControllerName = "Item";
            Missing.Name = "Missing";
            // A zero-length frame lets the components start up, so the manager can find both
            // methods before any request.
            StandIn.PlayFrame(0);
        }

        void PlayUntilIdle() {
            StandIn.PlayFrame(0.1f);
            // The reply arrives on another thread, so this waits up to 1000 rounds of 5 ms plus a
            // frame each. The assert fails if the manager never returns to Idle.
            for (int i = 0; i < 1000 && Manager.State != (int)xNetworkState.Idle; i++) {
                Thread.Sleep(5);
                StandIn.PlayFrame(0.1f);
            }
            Assert.Equal((int)xNetworkState.Idle, Manager.State);
        }

        void Request(string Name) {
            Manager.Request("Item", Name);
            PlayUntilIdle();
        }

        [Fact]
        public void RequestBringsTheReplyRowsToTheListener() {
            StartServer();
            BuildScene(true);
            Assert.False(Manager.ReconnectDlg.Visible);
            xRemoteMethod Received = null;

            Manager.Request("Item", "List", Reply => Received = Reply);
            StandIn.PlayFrame(0.1f);
            // After one frame the request is in flight and RequestingDlg is shown. It is hidden
            // again once the manager is Idle.
            Assert.True(Manager.RequestingDlg.Visible);
            PlayUntilIdle();

            Assert.False(Manager.RequestingDlg.Visible);
            Assert.Same(Method, Received);
            // These are the two rows the server returns, read through xRemoteItem. The second
            // count needs a long.
            Assert.Equal(new[] { "[BaseItem] ID:101, TYPE:1, ATTR:0, COUNT:3", "[BaseItem] ID:102, TYPE:2, ATTR:7, COUNT:5000000000" },
                Method.Results.Select(Row => new xRemoteItem(Row).ToString()));
        }

        [Fact]
        public void MethodsAreRegisteredByControllerAndName() {
            BuildScene(true);
            Assert.Same(Method, Manager.GetMethod("Item", "List"));

            Manager.UnregisterMethod(Method);
            Assert.Null(Manager.GetMethod("Item", "List"));

            Manager.RegisterMethod(Method);
            Assert.Same(Method, Manager.GetMethod("Item", "List"));
        }

        [Fact]
        public void PKIDCountsUpDrawsOrKeepsTheLastByItsType() {
            StartServer();
            BuildScene(true);

            // With PKIDType 2, each request raises PKID, to 1 and then 2.
            Request("List");
            Assert.Equal(1, Method.PKID);
            Request("List");
            Assert.Equal(2, Method.PKID);

            // PKIDType 1 draws a PKID between 1 and 1023, and PKIDType 0 keeps the last one.
            Method.PKIDType = 1;
            Request("List");
            int Drawn = Method.PKID;
            Assert.InRange(Drawn, 1, 1023);

            Method.PKIDType = 0;
            Request("List");
            Assert.Equal(Drawn, Method.PKID);
        }

        [Fact]
        public void FailedRequestIsRetriedThenShowsReconnectAndTimeoutSendsItAgain() {
            TextWriter Out = Console.Out;
            StringWriter Log = new StringWriter();
            // Console output is captured to count the retry messages and to find the error text.
            // It is restored in finally.
            Console.SetOut(Log);
            try {
                BuildScene(true);
                // No server is running, so the request fails. "Request Again" is logged
                // AutoRetryCount - 1 times, and then ReconnectDlg shows with no results.
                Request("List");
                Assert.Equal(Manager.AutoRetryCount - 1, Log.ToString().Split("Request Again").Length - 1);
                Assert.True(Manager.ReconnectDlg.Visible);
                Assert.Empty(Method.Results);

                StartServer();
                // Setting State to Timeout sends the failed request again, this time to the
                // running server. PKID ends at 1 and both rows arrive.
                Manager.State = (int)xNetworkState.Timeout;
                PlayUntilIdle();
                Assert.Equal(1, Method.PKID);
                Assert.Equal(2, Method.Results.Count);

                Manager.ReconnectDlg.Visible = false;
                // The server answers this request with its status code and reason phrase. "404 Not
                // Found" is logged and ReconnectDlg shows again.
                Request("Missing");
                Assert.Contains("404 Not Found", Log.ToString());
                Assert.True(Manager.ReconnectDlg.Visible);
            }
            finally {
                Console.SetOut(Out);
            }
        }

        [Fact]
        public void WithoutAConnectionAwakeAsksToQuit() {
            bool Quit = false;
            Action OnQuit = () => Quit = true;
            Application.quitting += OnQuit;
            try {
                // Without an xUnityHttpConnection, the manager's start-up asks the application to
                // quit, which fires Application.quitting. The handler is removed in finally so it
                // cannot reach other tests.
                BuildScene(false);
            }
            finally {
                Application.quitting -= OnQuit;
            }
            Assert.True(Quit);
        }
    }
}
