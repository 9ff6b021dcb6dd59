/*
 * Serializes remote method calls over one HTTP connection. Callers register remote methods keyed
 * by controller and method name and enqueue them with Request. Each frame, Update starts the Run
 * coroutine when the manager is idle with queued work, or in the timeout state with a method left
 * over. Run takes the next method, stamps its packet id, sends it with retries, and hands the
 * response text to the method's OnRecv. State is the shared gate between Update and Run, and its
 * setter shows the requesting dialog for any non-idle state. Awake must run before requests, since
 * it finds the connection and fills the method table from scene objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Velvero
{
    /// <summary>
    /// XML serialize based http connection.
    /// </summary>
    public class xNetworkManager : xMonoBehaviour
    {
        /// <summary>
        /// Instance handle.
        /// </summary>
        public static xNetworkManager Instance;
        /// <summary>
        /// Timeout dialog.
        /// </summary>
        public xUIView ReconnectDlg;
        /// <summary>
        /// Requesting dialog.
        /// </summary>
        public xUIView RequestingDlg;

        /// <summary>
        /// connection state.
        /// </summary>
        [xConstIntEnum(typeof(xNetworkState))]
        [xReadOnly] public int _State;
        public int  State {
            get { return _State; }
            set {
                _State = value;
                if (RequestingDlg != null) {
                    // Showing the dialog for every non-idle value keeps it visible through both
                    // the requesting and timeout states.
                    RequestingDlg.Visible = (_State != (int)xNetworkState.Idle);
                }
            }
        }

        /// <summary>
        /// connection auto retry count while time out.
        /// </summary>
		public int AutoRetryCount = 3;

        /// <summary>
        /// http connection.
        /// </summary>
        protected xUnityHttpConnection Connection;
        /// <summary>
        /// remote method request queue.
        /// </summary>
        private Queue<xRemoteMethod> RequestQueue = new Queue<xRemoteMethod>();

        /// <summary>
        /// method container.
        /// </summary>
        private xTable<string, string, xRemoteMethod> Methods = new xTable<string, string, xRemoteMethod>();

        /// <summary>
        /// remote method register.
        /// </summary>
        public void RegisterMethod(xRemoteMethod Method) {
            // A later registration under the same controller and method name replaces the earlier
            // one in the table.
            this.Methods[Method.ControllerName, Method.Name] = Method;
        }

        /// <summary>
        /// remote method unregister.
        /// </summary>
        public void UnregisterMethod(xRemoteMethod Method) {
            this.Methods.Remove(Method.ControllerName, Method.Name);
        }

        /// <summary>
        /// get remote method by controller name and method name.
        /// </summary>
        public xRemoteMethod GetMethod(string ControllerName, string MethodName) {
            return Methods[ControllerName, MethodName];
        }

        /// <summary>
        /// Packet id shared across requests: for PKIDType 2 it counts up from its last value, and
        /// for 1 it is reset to a random value.
        /// </summary>
        private int PacketCount;
        /// <summary>
        /// The method in flight. It stays set after Run ends, so a timeout-state run can resend it
        /// without dequeuing.
        /// </summary>
        private xRemoteMethod LastMethod;

        protected override void Awake()
        {
            base.Awake();

            // set instance handle.
            if (Instance == null) {
                // Only the first manager to wake becomes the shared instance. Later ones keep
                // running but are not reachable through Instance.
                Instance = this;
            }

            // if not assigned get instance.
            if (Connection == null) {
                Connection = FindObjectOfType<xUnityHttpConnection>();
                if (Connection == null) {
                    Log(xDebug.eLogLevel.Release, xUnityTag.FontColor("FindObjectOfType<xUnityHttpConnection>()==null", "#ff0000ff"));
                    // Without a connection nothing can be sent, so the application quits, and the
                    // return skips the method table setup.
                    Application.Quit();
                    return;
                }
            }

            // check reconnect dialog.
            if (ReconnectDlg == null) {
                Log(xDebug.eLogLevel.Release, xUnityTag.FontColor("ReconnectDlg == null", "#ff0000ff"));
            }

            // check requesting dialog.
            if (RequestingDlg == null) {
                Log(xDebug.eLogLevel.Release, xUnityTag.FontColor("RequestingDlg == null", "#ff0000ff"));
            }

            // first setup method container.
            if (Methods != null) {
                var methods  = FindObjectsOfType<xRemoteMethod>();
                if (methods != null) {
                    foreach (var method in methods) {
                        // Every remote method object found in the scene is registered at start, so
                        // Request can find it by name without a prior RegisterMethod call.
                        this.Methods[method.ControllerName, method.Name] = method;
                    }
                }
            }

            // initialize settings.
            State = (int)xNetworkState.Idle;
            if (ReconnectDlg != null) {
                ReconnectDlg.Visible = false;
            }
        }

        /// <summary>
        /// enqueue remote method with controller name and method name.
        /// </summary>
        public void Request(string ControllerName, string MethodName)
        {
            RequestQueue.Enqueue(Methods[ControllerName, MethodName]);
        }

        /// <summary>
        /// enqueue remote method with controller name and method name with listener action.
        /// </summary>
        public void Request(string ControllerName, string MethodName, Action<xRemoteMethod> OnRecvAction)
        {
            var method = Methods[ControllerName, MethodName];
                // The listener is stored on the registered object itself. Queuing the same method
                // twice with different listeners leaves both queue entries with the last listener.
                method.OnRecvAction  = OnRecvAction;
            RequestQueue.Enqueue(method);
        }

        /// <summary>
        /// enqueue remote method instance.
        /// </summary>
        public void Request(xRemoteMethod Method)
        {
            RequestQueue.Enqueue(Method);
        }

        private void Update()
        {
            if ((State == (int)xNetworkState.Idle && RequestQueue.Count > 0) ||
                (State == (int)xNetworkState.Timeout && LastMethod != null)) {
                // Run sets State to Requesting before its first yield, so this check does not
                // start a second coroutine while one is in flight.
                StartCoroutine(Run());
            }
        }

        private IEnumerator Run()
        {
            // In the timeout state, the previous LastMethod is resent with its old packet id
            // instead of a new method being taken from the queue.
            if (State != (int)xNetworkState.Timeout) {
                try {
                    // Dequeue on an empty queue throws. The catch logs it and ends the run with
                    // State unchanged.
                    LastMethod = RequestQueue.Dequeue();
                    if (LastMethod == null) {
                        yield break;
                    }
                }
                catch (Exception e) {
                    Log(xUnityTag.FontColor("Run Error : ", "#ff0000ff") + e.Message);
                    yield break;
                }

                switch (LastMethod.PKIDType) {
                    // Random.Range with integers excludes the upper bound, so the id falls in 1 to
                    // 1023.
                    case 1: PacketCount = UnityEngine.Random.Range(1, 1024); break;
                    case 2: PacketCount++; break;
                }
                LastMethod.PKID = PacketCount;
            }

            State = (int)xNetworkState.Requesting;

            // With AutoRetryCount 3, attempts 1 and 2 fail into a 0.2 second wait and the third
            // failure ends the loop, giving three sends in all.
            int retryCount = 1;
            WWW www = null;
            do {
                www = Connection.Request(LastMethod);
                yield return www;

                // check time out.
                if (string.IsNullOrEmpty(www.error)) {
                    LastMethod.OnRecv(www.text);
                    break;
                }
                else {
                    if (retryCount >= AutoRetryCount) {
                        Log(xUnityTag.FontColor("NETWORK ERROR : ", "#ff0000ff") + www.error);
                        if (ReconnectDlg != null) {
                            // LastMethod still holds the failed method here, and State still
                            // returns to Idle below.
                            ReconnectDlg.Visible = true;
                        }
                        break;
                    }
                    else {
                        yield return new WaitForSeconds(0.2f);
                        Log(xUnityTag.FontColor("Request Again = " + retryCount, "#ffff00ff"));
                        retryCount++;
                    }
                }
            } while(true);

            State = (int)xNetworkState.Idle;
        }
    }
}
