// Stand-in for Unity 4's WWW and WWWForm (engine stand-in; no Unity here): requests go through System.Net.Http in the background; a coroutine's `yield return www` waits for isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		/// <summary>
		/// The encoding argument is ignored and the value is sent as UTF-8 text; Unity's WWWForm
		/// encodes the value with the given encoding.
		/// </summary>
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); } }
	}

	public sealed class WWW : IDisposable
	{
		public static TimeSpan Timeout = TimeSpan.FromSeconds(20);	// Player/test knob
		static readonly HttpClient http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		string err;
		byte[] data = new byte[0];
		Dictionary<string, string> respHeaders = new Dictionary<string, string>();

		public string url { get; private set; }
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			// Unity's WWW has no timeout, but this stub cancels the request once Timeout has
			// passed and then reports "Request timeout" as the error.
			cancel.CancelAfter(Timeout);
			Task.Run(() => Fetch(postData, headers));
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { data = File.ReadAllBytes(new Uri(url).LocalPath); return; }
				var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) { if (req.Content != null) { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); } }
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (var resp = await http.SendAsync(req, cancel.Token).ConfigureAwait(false))
				{
					var body = await resp.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
					var hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					hs["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					respHeaders = hs;
					data = body;
					if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (OperationCanceledException) { err = cancel.IsCancellationRequested ? "Request timeout" : "Aborted"; }
			catch (Exception e) { err = (e.InnerException ?? e).Message; if (string.IsNullOrEmpty(err)) err = e.GetType().Name; }
			finally { done = true; }
		}

		public bool isDone { get { return done; } }
		/// <summary>
		/// Unity reports a download fraction that rises from 0 to 1; here the value jumps from 0
		/// straight to 1 when the request finishes.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public float uploadProgress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public string text { get { return done ? Encoding.UTF8.GetString(data) : ""; } }
		public Dictionary<string, string> responseHeaders { get { return done ? respHeaders : new Dictionary<string, string>(); } }
		public Texture2D texture { get { return new Texture2D(2, 2); } }	// images are not decoded here
		public void Dispose() { if (!done) cancel.Cancel(); }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
		public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }
	}
}
