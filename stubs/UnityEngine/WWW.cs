// Stand-in for Unity's WWW: a real HTTP GET, done in the constructor (with a short timeout), so that isDone
// is true when it returns. The setting WWW_HOST_MAP ("host=host2:port[,host=...]", an environment variable)
// rewrites a URL's host and port before the GET; the stand-in names no host itself. On a failed request
// error holds the message and text is empty; it never throws.
using System;
using System.Net.Http;
using System.Web;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			text = "";
			try {
				using (HttpResponseMessage r = client.Send(new HttpRequestMessage(HttpMethod.Get, MapHost(new Uri(url))))) {
					string body = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (r.IsSuccessStatusCode) text = body;
					else error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
			isDone = true;
		}

		static Uri MapHost(Uri uri)
		{
			string map = System.Environment.GetEnvironmentVariable("WWW_HOST_MAP");
			if (string.IsNullOrEmpty(map)) return uri;
			foreach (string entry in map.Split(',')) {
				string[] kv = entry.Trim().Split('=');
				if (kv.Length != 2 || !string.Equals(kv[0], uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
				UriBuilder b = new UriBuilder(uri);
				string[] hp = kv[1].Split(':');
				b.Host = hp[0];
				if (hp.Length > 1) b.Port = int.Parse(hp[1]);
				return b.Uri;
			}
			return uri;
		}

		public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s); }
	}
}
