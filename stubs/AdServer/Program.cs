// Stand-in for the ad-code server: on a loopback port, answers a GET for .../json/NAME.json with the
// file json/NAME.json beside this program, and anything else with 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class AdCodeServer
{
	public static void Main(string[] args)
	{
		var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8765/";
		Start(prefix);
		Console.WriteLine("ad-code server on " + prefix);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(string prefix)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				var path = ctx.Request.Url.AbsolutePath;
				var at = path.LastIndexOf("/json/", StringComparison.Ordinal);
				var file = at < 0 ? null : Path.Combine(AppContext.BaseDirectory, "json", Path.GetFileName(path.Substring(at + 6)));
				var found = file != null && file.EndsWith(".json") && File.Exists(file);
				var body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("Not Found");
				ctx.Response.StatusCode = found ? 200 : 404;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return listener;
	}
}
