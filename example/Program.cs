/*
 * Builds one scene in code and drives it frame by frame, with a local game server listening on the
 * same URL. First, a mouse press on the button should request Item/List and print its rows. Next,
 * a direct Shop/Buy request is expected to end with the reconnect dialog shown. Last, a timed
 * Effect object should vanish. The server stops however the run ends.
 */
using System;
using System.Threading;
using UnityEngine;

namespace Velvero.Example {
    // The engine's part for one scene, on the stand-in engine: what a scene file and the player loop would do.
    public static class Program {
        public static int Main(string[] Args) {
            // Args[0], when given, is the port. The same URL goes to the server and to the HTTP
            // connection, so both sides agree, and HttpListener needs the trailing slash added
            // below.
            string Url = "http://127.0.0.1:" + (Args.Length > 0 ? Args[0] : "18080");
            GameServer.Server Server = new GameServer.Server(Url + "/");
            Server.Start();
            try {
                // Managers, with their inspector fields.
                GameObject Managers = new GameObject("Managers");
                Managers.AddComponent<xActionManager>();
                Managers.AddComponent<xInputManager>();
                Managers.AddComponent<xUnityHttpConnection>().Url = Url;
                xNetworkManager Network = Managers.AddComponent<xNetworkManager>();
                Network.ReconnectDlg = new GameObject("ReconnectDlg").AddComponent<xUIView>();
                Network.RequestingDlg = new GameObject("RequestingDlg").AddComponent<xUIView>();
                bool Received = false;
                xRemoteMethod ItemList = Managers.AddComponent<xRemoteMethod>();
                ItemList.ControllerName = "Item";
                ItemList.Name = "List";
                ItemList.PKIDType = 2;
                ItemList.OnRecvAction = Method => {
                    // Results holds one table per child of the reply's root, filled by OnRecv just
                    // before it calls this callback.
                    foreach (xXorStringTable Row in Method.Results)
                        Console.WriteLine(new xRemoteItem(Row));
                    Received = true;
                };
                xRemoteMethod ShopBuy = Managers.AddComponent<xRemoteMethod>();
                ShopBuy.ControllerName = "Shop";
                ShopBuy.Name = "Buy";

                // A camera, and a button whose click asks the server for Item/List.
                new GameObject("Camera").AddComponent<Camera>();
                GameObject Button = new GameObject("Button");
                // The box has center (100, 50, 0) and size 80×30×1, so it covers x 60–140 and y
                // 35–65; the press at (100, 50) lands inside it.
                Button.AddComponent<Collider>().bounds = new Bounds(new Vector3(100, 50, 0), new Vector3(80, 30, 1));
                Button.AddComponent<xActionTrigger>();
                xAction OnClick = Button.AddComponent<xAction>();
                OnClick.Type = xAction.eType.OnClick;
                xActionParam Step = new xActionParam();
                Step.Target = Managers;
                Step.ComponentName = "xNetworkManager";
                Step.MemberName = "xNetworkManager/Request/(String,String)";
                Step.Initialize();
                Step[0] = "Item";
                Step[1] = "List";
                OnClick.Params.Add(Step);

                GameObject Effect = new GameObject("Effect");
                Effect.AddComponent<xAutoDestroy>().LifeTime = 1;

                // A zero-second frame runs every component's Awake and Start before any input
                // arrives.
                StandIn.PlayFrame(0);
                Console.WriteLine("Click on the button: Item/List replies");
                // The press lasts one frame only, because PlayFrame clears it at the frame's end.
                StandIn.PressMouse(new Vector3(100, 50, 0));
                Play(() => Received);

                Console.WriteLine("Request Shop/Buy, which the server lacks");
                Network.Request("Shop", "Buy");
                Play(() => Network.ReconnectDlg.Visible);
                Console.WriteLine("Reconnect dialog shown after {0} tries: {1}", Network.AutoRetryCount, Network.ReconnectDlg.Visible);

                // The local Effect reference is never cleared; it compares equal to null because
                // Object's == treats a destroyed object as null.
                Play(() => Effect == null);
                Console.WriteLine("Effect destroyed after its LifeTime of 1 s: {0}", Effect == null);
            }
            finally {
                // Stop runs in finally, so the listener closes even if setup throws.
                Server.Stop();
            }
            return 0;
        }

        // Plays frames of 0.1 s until Done, for ten seconds at most.
        static void Play(Func<bool> Done) {
            // The cap lets Main go on and print the state even when Done never turns true.
            for (int i = 0; i < 1000 && !Done(); i++) {
                StandIn.PlayFrame(0.1f);
                Thread.Sleep(10);
            }
        }
    }
}
