// Stand-in for the Unity engine's WWW download (System.Net.Http, or file:// from disk) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly System.Net.Http.HttpClient s_Client = new System.Net.Http.HttpClient();
		readonly Task _Task;
		byte[] _Bytes;

		public WWW(string url) : this(url, null) { }

		// A form makes it a POST. A file:// URL is read from disk, asynchronously as well.
		public WWW(string url, WWWForm form)
		{
			if (url.StartsWith("file://"))
				_Task = Task.Run(() =>
				{
					try { _Bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
					catch (Exception e) { error = e.Message; }
				});
			else _Task = Fetch(url, form);
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				using (HttpResponseMessage r = form == null ? await s_Client.GetAsync(url) : await s_Client.PostAsync(url, form.Content()))
				{
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					_Bytes = await r.Content.ReadAsByteArrayAsync();
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		public bool isDone { get { return _Task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1 in this stub; Unity reports fractional download progress.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get; private set; }
		public byte[] bytes { get { return isDone ? _Bytes : null; } }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.Decode(bytes); } }
		/// <summary>
		/// An empty body here; Unity's Dispose aborts a running download and frees its data.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string>> _Files = new List<Tuple<string, byte[], string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { _Files.Add(Tuple.Create(fieldName, contents, fileName)); }

		// URL-encoded fields, or multipart once a file is added.
		internal HttpContent Content()
		{
			if (_Files.Count == 0) return new FormUrlEncodedContent(fields);
			var content = new MultipartFormDataContent();
			foreach (var f in fields) content.Add(new StringContent(f.Value), f.Key);
			foreach (var f in _Files) content.Add(new ByteArrayContent(f.Item2), f.Item1, f.Item3);
			return content;
		}
	}
}
