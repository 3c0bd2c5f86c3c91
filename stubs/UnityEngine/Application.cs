// Stand-in for the Unity engine (UnityEngine): the application, resources, saved preferences, the
// web request, textures, the social platform and the Android bridge, with only the called members.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>Set by the player from its data-folder setting.</summary>
		public static string persistentDataPath = "data";
		/// <summary>
		/// Always reports a connection; Unity reports the device's actual network state, including
		/// NotReachable.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Engine.Out.WriteLine("application quit"); Engine.quitRequested = true; }
		public static void OpenURL(string url) { Engine.Out.WriteLine("open url: " + url); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>
		/// Finds only registered prefabs and .xml text files; Unity's Resources.Load(path) returns
		/// whatever asset lies at that path.
		/// </summary>
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

		/// <summary>A registered prefab, or a TextAsset from Resources/path.xml beside the program.</summary>
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			if (type == typeof(GameObject) || !File.Exists(file)) return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	/// <summary>Kept in a file in persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					values = new Dictionary<string, string>();
					loadedFrom = FilePath;
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in values) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	/// <summary>A real GET of a file:// or http:// address, done when it is created.</summary>
	public class WWW
	{
		public string text, error;

		/// <summary>
		/// The whole request runs here and blocks, so text or error is set once the constructor
		/// returns; Unity's WWW starts the request and fills them in later, when it is done.
		/// </summary>
		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://")) text = File.ReadAllText(new Uri(url).LocalPath);
				else using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					text = client.GetStringAsync(url).GetAwaiter().GetResult();
			}
			catch (Exception e) { error = e.Message; }
		}
	}

	public enum TextureFormat { RGB24 }

	/// <summary>A blank image; EncodeToPNG writes a valid grey PNG of its size.</summary>
	public class Texture2D : Object
	{
		int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		/// <summary>
		/// Empty, so no screen pixels are copied and the PNG stays grey; Unity's ReadPixels copies
		/// from the screen.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int i = 1; i < row.Length; i++) row[i] = 128;
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width); BigEndian(header, 4, height);
			header[8] = 8; header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			uint crc = 0xffffffff;
			foreach (byte b in Concat(head, 4, data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
		}

		static IEnumerable<byte> Concat(byte[] head, int from, byte[] data)
		{
			for (int i = from; i < head.Length; i++) yield return head[i];
			foreach (byte b in data) yield return b;
		}
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}

	/// <summary>The active social platform; until one is activated, a local one that never signs in.</summary>
	public static class Social
	{
		public static ISocialPlatform Active = new LocalPlatform();
		internal static void Reset() { Active = new LocalPlatform(); }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		class LocalPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		}
	}

	/// <summary>The phone's Java side: records the calls made on an object and prints the intent
	/// that startActivity receives.</summary>
	public class AndroidJavaObject
	{
		public readonly string className;
		public readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			if (args.Length > 0) calls.Add("new(" + string.Join(", ", args) + ")");
		}

		public T Call<T>(string method, params object[] args) where T : class
		{
			Call(method, args);
			// Returns this object, not a Java result. Likewise GetStatic gives a string field's
			// name instead of its value, and CallStatic builds an object of the class from the
			// arguments instead of calling the method.
			return this as T;
		}

		public void Call(string method, params object[] args)
		{
			calls.Add(method + "(" + string.Join(", ", args) + ")");
			if (method == "startActivity") Engine.Out.WriteLine("startActivity: " + args[0]);
		}

		public T GetStatic<T>(string field) where T : class
		{
			return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(className + "." + field);
		}

		public override string ToString() { return className + " " + string.Join(" ", calls); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string method, params object[] args) where T : class
		{
			return (T)(object)new AndroidJavaObject(className, args);
		}
	}
}
