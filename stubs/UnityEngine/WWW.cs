// Stand-in for the Unity engine (UnityEngine): WWW, a download; reads files and this machine's HTTP servers only.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Fetches a URL in the background: file:// URLs and plain paths (relative to the project root) are read from disk, http(s) only from
	/// localhost/127.0.0.1 (there is no network). A coroutine can wait for it with yield return; the loop then
	/// resumes the coroutine once the fetch has ended.
	/// </summary>
	public sealed class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task<byte[]> download;

		/// <summary>
		/// Starts fetching url.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			download = Fetch(url);
		}

		/// <summary>The URL asked for.</summary>
		public string url { get; private set; }

		/// <summary>True once the fetch has ended, well or not.</summary>
		public bool isDone
		{
			get { return download.IsCompleted; }
		}

		/// <summary>Why the fetch failed, or null (also while it runs).</summary>
		public string error
		{
			get
			{
				if (!download.IsCompleted || !download.IsFaulted)
				{
					return null;
				}
				return download.Exception.GetBaseException().Message;
			}
		}

		/// <summary>The fetched text (UTF-8), or "" while running or after a failure.</summary>
		public string text
		{
			get
			{
				if (!download.IsCompleted || download.IsFaulted)
				{
					return "";
				}
				return new StreamReader(new MemoryStream(download.Result), Encoding.UTF8, true).ReadToEnd();
			}
		}

		/// <summary>
		/// Blocks until the fetch has ended (at most 30 s), so that a waiting coroutine resumes in a known frame.
		/// </summary>
		internal bool WaitUntilDone()
		{
			try
			{
				download.Wait(TimeSpan.FromSeconds(30));
			}
			catch (AggregateException)
			{
			}
			return download.IsCompleted;
		}

		private static async Task<byte[]> Fetch(string url)
		{
			await Task.Yield();
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				Uri uri = new Uri(url);
				if (!uri.IsLoopback)
				{
					throw new InvalidOperationException("Could not resolve host: " + uri.Host + " (this machine has no network; only localhost is reachable)");
				}
				using (HttpResponseMessage response = await client.GetAsync(uri))
				{
					if (!response.IsSuccessStatusCode)
					{
						throw new InvalidOperationException((int)response.StatusCode + " " + response.ReasonPhrase);
					}
					return await response.Content.ReadAsByteArrayAsync();
				}
			}
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : Path.Combine(Resources.projectRoot, url);
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("Couldn't open file " + path);
			}
			return await File.ReadAllBytesAsync(path);
		}
	}
}
