/*
 * Starts a server-method call by sending a POST to the base address joined with the method's
 * controller and name, with a form that holds only PKID.
 */
using UnityEngine;

namespace Velvero {
    public class xUnityHttpConnection : xMonoBehaviour {
        // The server's base address, set in the inspector.
        public string Url;

        public WWW Request(xRemoteMethod Method) {
            WWWForm Form = new WWWForm();
            Form.AddField("PKID", Method.PKID.ToString());
            // Sending starts as the WWW is built, and a coroutine that yields it goes on only once
            // isDone.
            return new WWW(this.Url + "/" + Method.ControllerName + "/" + Method.Name, Form);
        }
    }
}
