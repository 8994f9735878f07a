// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking), sent through HttpClient. The
// environment variable GAMES_EXAMPLE_URL, when set, replaces the code's https://games.example/ address.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		const string code_host = "https://games.example/";
		readonly HttpRequestMessage message;

		public int redirectLimit { get; set; } = 32;
		public bool isError { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		UnityWebRequest(string url)
		{
			var host = Environment.GetEnvironmentVariable("GAMES_EXAMPLE_URL");
			if (!string.IsNullOrEmpty(host) && url.StartsWith(code_host)) url = host.TrimEnd('/') + "/" + url.Substring(code_host.Length);
			message = new HttpRequestMessage(HttpMethod.Get, url);
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

		public void SetRequestHeader(string name, string value)
		{
			message.Headers.TryAddWithoutValidation(name, value);
		}

		// As in Unity, only a failure to get any answer is an error; an HTTP status such as 404 is not.
		public AsyncOperation Send()
		{
			try
			{
				using (var client = new HttpClient(new HttpClientHandler { MaxAutomaticRedirections = Math.Max(1, redirectLimit) }))
				using (var response = client.Send(message))
				{
					responseCode = (long)response.StatusCode;
					downloadHandler.text = response.Content.ReadAsStringAsync().Result;
				}
			}
			catch (Exception ex)
			{
				isError = true;
				error = ex.Message;
			}
			return new AsyncOperation { isDone = true };
		}

		public void Dispose() { message.Dispose(); }
	}
}
