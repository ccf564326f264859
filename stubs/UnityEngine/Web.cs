// Stand-in for the Unity engine's WWW, Resources and TextAsset (UnityEngine): real HTTP with HttpClient,
// resources read from the Resources folder beside the program.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";

		public byte[] bytes
		{
			get { return System.Text.Encoding.UTF8.GetBytes(text); }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public static class Resources
	{
		/// <summary>The folder that resources are read from: Resources beside the running program.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>A TextAsset from a file of that path (any extension); a blank Texture2D where there is none.</summary>
		public static Object Load(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(root, path));
			string file = Path.GetFileName(path);
			if(Directory.Exists(dir))
				foreach(string f in Directory.GetFiles(dir, file + ".*"))
					if(Path.GetFileNameWithoutExtension(f) == file)
						return new TextAsset { name = file, text = File.ReadAllText(f) };
			return new Texture2D { name = file };
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return type.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>
	/// A GET request. A host ending in .example goes to GAME_SERVER_URL; without it the request fails as a
	/// network error would.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;

		public string url { get; private set; }
		public string text { get; private set; } = "";
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(() => Fetch(url));
		}

		async Task Fetch(string address)
		{
			try
			{
				var uri = new Uri(address);
				if(uri.Host.EndsWith(".example"))
				{
					string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
					if(string.IsNullOrEmpty(server))
						throw new HttpRequestException("Could not resolve host: " + uri.Host);
					uri = new Uri(server.TrimEnd('/') + uri.PathAndQuery);
				}
				HttpResponseMessage response = await client.GetAsync(uri);
				text = await response.Content.ReadAsStringAsync();
				if(!response.IsSuccessStatusCode)
					error = ((int)response.StatusCode) + " " + response.ReasonPhrase;
			}
			catch(Exception e)
			{
				error = e.Message;
			}
		}

		/// <summary>Done when the answer came; the host waits briefly so a local server answers in one frame.</summary>
		public bool isDone
		{
			get
			{
				task.Wait(TimeSpan.FromSeconds(2));
				return task.IsCompleted;
			}
		}

		public byte[] bytes
		{
			get { return System.Text.Encoding.UTF8.GetBytes(text); }
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s ?? "");
		}

		public void Dispose()
		{
		}
	}
}
