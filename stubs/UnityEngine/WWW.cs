// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
    // POSTs its form at once; isDone once answered.
    public class WWW {
        static readonly HttpClient Client = new HttpClient();
        readonly Task Sending;

        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return Sending.IsCompleted; } }

        public WWW(string Url, WWWForm Form) {
            Sending = Send(Url, Form);
        }

        async Task Send(string Url, WWWForm Form) {
            try {
                using (HttpResponseMessage Response = await Client.PostAsync(Url, new FormUrlEncodedContent(Form.Fields)).ConfigureAwait(false)) {
                    text = await Response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!Response.IsSuccessStatusCode)
                        error = (int)Response.StatusCode + " " + Response.ReasonPhrase;
                }
            }
            catch (Exception e) {
                error = e.Message;
            }
        }
    }
}
