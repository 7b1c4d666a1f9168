using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StreamCatcher.Tests.ImageExtractor
{
    /// <summary>
    /// A web site on 127.0.0.1: "/N.png" is a PNG of N x N pixels, and "/page.html" a page with three
    /// of them, 10.png, 20.png linked to 40.png by a relative link, and 30.png by its full address.
    /// "/inline.html" has an inline data image before 10.png. Other addresses are not found.
    /// </summary>
    sealed class ImageSite : IDisposable
    {
        private readonly HttpListener mServer = new HttpListener();
        /// <summary>
        /// Random port from 20000 to 39999, seeded from a new Guid, so sites running at once rarely
        /// pick the same port.
        /// </summary>
        public readonly string Address = "http://127.0.0.1:" + new Random(Guid.NewGuid().GetHashCode()).Next(20000, 40000) + "/";

        public ImageSite()
        {
            mServer.Prefixes.Add(Address);
            mServer.Start();
            // Serves on a pool thread so the constructor returns; Dispose stops the listener,
            // which ends the loop.
            ThreadPool.QueueUserWorkItem(delegate { Serve(); });
        }

        public void Dispose()
        {
            mServer.Stop();
        }

        private void Serve()
        {
            while (mServer.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is stopped; returning ends the serving
                // thread.
                try { context = mServer.GetContext(); } catch (Exception) { return; }
                // Only the file name without its extension is matched, so "/20.png" and "20.png"
                // both give "20".
                string name = Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath);
                int size;
                using (var body = new MemoryStream())
                {
                    if (name == "page")
                    {
                        byte[] page = Encoding.UTF8.GetBytes("<html><body><h1>Gallery</h1><img src=\"10.png\"><p><a href=\"40.png\"><img src=\"/20.png\"></a></p><img src=\"" + Address + "30.png\"></body></html>");
                        body.Write(page, 0, page.Length);
                        context.Response.ContentType = "text/html; charset=utf-8";
                    }
                    else if (name == "inline")
                    {
                        byte[] page = Encoding.UTF8.GetBytes("<html><body><img src=\"data:image/gif;base64,R0lGODlhAQABAAAAACw=\"><img src=\"10.png\"></body></html>");
                        body.Write(page, 0, page.Length);
                        context.Response.ContentType = "text/html; charset=utf-8";
                    }
                    else if (int.TryParse(name, out size))
                    {
                        using (var bitmap = new Bitmap(size, size)) bitmap.Save(body, ImageFormat.Png);
                        context.Response.ContentType = "image/png";
                    }
                    else
                    {
                        // A not-found answer has an empty body, so its content length is 0.
                        context.Response.StatusCode = 404;
                    }
                    context.Response.ContentLength64 = body.Length;
                    body.WriteTo(context.Response.OutputStream);
                }
                // Closing sends the response; without it the client keeps waiting.
                context.Response.Close();
            }
        }
    }
}
