/*
 * Serves HTTP requests on a set of URI prefixes by passing each request to a caller-supplied
 * function and writing the returned string back as a UTF-8 body. The constructor registers the
 * prefixes and starts the listener, and Run must then be called to begin accepting requests. Run
 * accepts requests on one thread-pool thread and answers each one on its own pool item. Stop shuts
 * the listener down, which ends the accept loop.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using NorreRex.Helpers;
using NorreRex.Properties;

namespace NorreRex.WebAgent
{
    public class WebServer
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Runs on a pool thread for every request, and several calls may run at the same time.
        /// </summary>
        private readonly Func<HttpListenerRequest, string> _responderMethod;

        public WebServer(string[] prefixes, Func<HttpListenerRequest, string> method)
        {
            if (!HttpListener.IsSupported)
                throw new NotSupportedException("HTTP listener is not supported!");

            // URI prefixes are required,
            // for example "http://localhost:8080/index/".
            if (prefixes == null || prefixes.Length == 0)
                throw new ArgumentException("prefixes");

            // A responder method is required
            if (method == null)
                throw new ArgumentException("method");

            foreach (string s in prefixes)
                _listener.Prefixes.Add(s);

            _responderMethod = method;
            _listener.Start();
        }

        /// <summary>
        /// Forwards to the main constructor with the arguments swapped, so prefixes can be given as
        /// a params list.
        /// </summary>
        public WebServer(Func<HttpListenerRequest, string> method, params string[] prefixes)
            : this(prefixes, method) { }

        public void Run()
        {
            ThreadPool.QueueUserWorkItem((o) =>
            {
                TraceFileHelper.Info("Webserver running...");
                try
                {
                    while (_listener.IsListening)
                    {
                        // GetContext is evaluated before the item is queued, so the outer thread
                        // blocks until a request arrives, hands it off and can accept the next
                        // request at once.
                        ThreadPool.QueueUserWorkItem((c) =>
                        {
                            TraceFileHelper.Verbose("Listening...");
                            HttpListenerContext ctx = c as HttpListenerContext;
                            try
                            {
                                string rstr = _responderMethod(ctx.Request);
                                byte[] buf = Encoding.UTF8.GetBytes(rstr);
                                // This is the byte count, not the character count: "é" is one char
                                // but two UTF-8 bytes.
                                ctx.Response.ContentLength64 = buf.Length;
                                ctx.Response.OutputStream.Write(buf, 0, buf.Length);
                            }
                            catch (Exception ex)
                            {
                                TraceFileHelper.Exception(ex);
                            }
                            finally
                            {
                                // always close the stream
                                ctx.Response.OutputStream.Close();
                            }
                        }, _listener.GetContext());
                    }
                }
                catch { } // suppress any exceptions
            });
        }

        public void Stop()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
