// Stand-in for the Unity engine's WWW (not rebuilt): a real GET (file:// reads the file) run in the
// background; the coroutine that yields it resumes when it is done. WWW.Hosts points a host name at
// an address on this machine, so a test can serve what the code fetches on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		/// <summary>Host name → host[:port] on this machine that serves it instead.</summary>
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();
		static readonly HttpClient klijent = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> zadatak;

		public WWW(string url)
		{
			Uri uri = new Uri(url);
			if (uri.IsFile) { string put = Uri.UnescapeDataString(url.Substring(7)); zadatak = Task.Run(() => File.ReadAllBytes(put)); return; }
			if (Hosts.TryGetValue(uri.Host, out string zamena))
				uri = new Uri(uri.Scheme + "://" + zamena + uri.PathAndQuery);
			zadatak = klijent.GetByteArrayAsync(uri);
		}

		public bool isDone { get { return zadatak.IsCompleted; } }
		public string error { get { return zadatak.IsCompleted && !zadatak.IsCompletedSuccessfully ? zadatak.Exception?.GetBaseException().Message ?? "canceled" : null; } }
		public byte[] bytes { get { return zadatak.IsCompletedSuccessfully ? zadatak.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { }
	}
}
