// Stand-in for the game's XML API server and for the static data update server: a plain file
// server on 127.0.0.1 that answers GET and POST with the file at the request's path under one
// folder, as text/xml, and 404 when there is none. It is not the real server.
// Usage: Eve.StandIn <folder> <port>
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace Eve.StandIn
{
    public static class StandIn
    {
        public static void Main(string[] args)
        {
            Start(args[0], int.Parse(args[1]));
            Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " on http://127.0.0.1:" + args[1] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving in the background; stop it with the listener's Stop.
        /// </summary>
        public static HttpListener Start(string folder, int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread thread = new Thread(() => Serve(listener, Path.GetFullPath(folder)));
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Serve(HttpListener listener, string folder)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                // The API client sends paths such as //eve/SkillTree.xml.aspx.
                string path = Regex.Replace(context.Request.RawUrl.Split('?')[0], "/+", "/");
                string file = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
                HttpListenerResponse response = context.Response;
                if (File.Exists(file))
                {
                    byte[] body = File.ReadAllBytes(file);
                    response.ContentType = "text/xml";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
        }
    }
}
