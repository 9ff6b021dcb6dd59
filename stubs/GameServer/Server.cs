// Stand-in of the game's server (not rebuilt): it answers POST /{Controller}/{Method} with the
// reply that its data file, Replies.xml, keeps for that pair, and 404 for a pair the file lacks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GameServer {
    public class Server {
        readonly HttpListener Listener = new HttpListener();
        readonly Dictionary<string, string> Replies = new Dictionary<string, string>();

        // Prefix is a loopback address that the host gives, such as "http://127.0.0.1:8080/".
        public Server(string Prefix) {
            foreach (XElement Reply in XElement.Load(Path.Combine(AppContext.BaseDirectory, "Replies.xml")).Elements("Reply"))
                Replies[Reply.Attribute("Controller").Value + "/" + Reply.Attribute("Method").Value] = Reply.Elements().First().ToString();
            Listener.Prefixes.Add(Prefix);
        }

        public void Start() {
            Listener.Start();
            Task.Run(Serve);
        }

        public void Stop() {
            Listener.Close();
        }

        void Answer(HttpListenerContext Context) {
            string Reply;
            if (Context.Request.HttpMethod == "POST" && Replies.TryGetValue(Context.Request.Url.AbsolutePath.Trim('/'), out Reply)) {
                byte[] Body = Encoding.UTF8.GetBytes(Reply);
                Context.Response.ContentType = "text/xml; charset=utf-8";
                Context.Response.OutputStream.Write(Body, 0, Body.Length);
            }
            else {
                Context.Response.StatusCode = 404;
            }
            Context.Response.Close();
        }

        async Task Serve() {
            while (true) {
                HttpListenerContext Context;
                try {
                    Context = await Listener.GetContextAsync();
                }
                catch (Exception) {
                    return;
                }
                try {
                    Answer(Context);
                }
                catch (Exception) {
                    // The client went away; the next request is served all the same.
                }
            }
        }
    }
}
