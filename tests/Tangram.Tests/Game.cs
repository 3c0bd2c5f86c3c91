using System;
using System.IO;
using System.Reflection;
using Tangram;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tangram.Tests
{
	/// <summary>The player started from clean saved data, driven by its own commands.</summary>
	public class Game : IDisposable
	{
		public readonly string data;
		readonly StringWriter output = new StringWriter();
		public readonly Player player;
		int read;

		/// <summary>data: an earlier run's folder, to start the app again on its saved data.</summary>
		public Game(string versionUrl = null, string data = null)
		{
			this.data = data ?? Path.Combine(Path.GetTempPath(), "tangram-test-" + Guid.NewGuid().ToString("N"));
			// Singletons and static events of the game and the stand-ins start again.
			foreach (Type type in typeof(Player).Assembly.GetTypes())
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && !type.IsGenericTypeDefinition && (f.FieldType == type || typeof(Delegate).IsAssignableFrom(f.FieldType)))
						f.SetValue(null, null);
			player = new Player(this.data, versionUrl, output);
		}

		/// <summary>Runs the commands and returns what they printed.</summary>
		public string Run(params string[] commands)
		{
			foreach (string c in commands) player.Run(c);
			string all = output.ToString(), text = all.Substring(read);
			read = all.Length;
			Assert.False(text.Contains("EXCEPTION"), text);
			return text;
		}

		public string Title() { return Run("wait 5"); }

		/// <summary>From the start to a running single game.</summary>
		public string StartGame() { Title(); return Run("tap PlayButton", "wait 5"); }

		public static readonly string[] Pieces = { "big_triangle_a", "big_triangle_b", "medium_triangle", "small_triangle_a", "small_triangle_b", "square", "parallelogram" };

		/// <summary>Taps every piece, shows the screen, then waits for the next quiz.</summary>
		public string Solve()
		{
			string text = "";
			foreach (string piece in Pieces) text += Run("tap " + piece + "(Clone)", "wait 0.4");
			return text + Run("show", "wait 2");
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		public T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

		public void Dispose()
		{
			if (Directory.Exists(data)) Directory.Delete(data, true);
		}
	}
}
