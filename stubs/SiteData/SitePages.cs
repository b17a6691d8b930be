// Stand-in for the public web site of the health ministry (https://zdrav.tatar.ru) that ImportSiteDataFromWWWProcess
// reads: serves the sample pages of pages/ on 127.0.0.1. A path names its file with '/' and ':' as '_', so
// /select/7066:443 is pages/select_7066_443.html; a path without a file is not found.
using System.Net;

namespace SiteData
{
	public sealed class SitePages : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string folder = Path.Combine(AppContext.BaseDirectory, "pages");

		public SitePages(string prefix)
		{
			listener.Prefixes.Add(prefix);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				var file = Path.Combine(folder, context.Request.Url.AbsolutePath.Trim('/').Replace('/', '_').Replace(':', '_') + ".html");
				if (File.Exists(file))
				{
					var page = File.ReadAllBytes(file);
					context.Response.ContentType = "text/html; charset=utf-8";
					context.Response.OutputStream.Write(page, 0, page.Length);
				}
				else context.Response.StatusCode = 404;
				context.Response.Close();
			}
		}

		public void Dispose() { listener.Close(); }
	}
}
