// The host's part: starts the game at the splash scene, runs fixed frames and passes the player's
// commands on (taps, clicks, the back key, the app going to the background, dialog answers), and
// sets the stand-ins' settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Tangram
{
	public class Player
	{
		/// <summary>
		/// Main stops reading commands and the wait loop stops running frames once
		/// Engine.quitRequested is set, which the quit command does.
		/// </summary>
		public bool Quit { get { return Engine.quitRequested; } }

		/// <summary>dataFolder: where PlayerPrefs and screenshots go. versionUrl: the remote
		/// version file; by default the bundled one.</summary>
		public Player(string dataFolder, string versionUrl = null, TextWriter output = null)
		{
			// Every piece of shared global state is reset here, so a new Player starts the same
			// way each time: random seed 1, ads on, ad GUI off, no installed packages, no open
			// dialogs and no running tweens.
			Engine.Reset();
			Engine.Out = output ?? Console.Out;
			// A relative folder, such as Main's default "data", is made absolute against the
			// current directory.
			Application.persistentDataPath = Path.GetFullPath(dataFolder);
			// A fixed seed makes Random give the same sequence of values on every run.
			UnityEngine.Random.InitState(1);
			SetAds(true);
			AdsorbAdsManager.hasOwnGUI = false;
			PackageManager.installed.Clear();
			AndroidPopUp.open.Clear();
			DG.Tweening.DOTween.KillAll();
			// Scenes.versionUrl has to be set before BuildScene runs, because the splash builder
			// copies it into the VersionChecker. With no URL given, it becomes a file URI for
			// Resources/version.xml under the app's base directory.
			Scenes.versionUrl = versionUrl ?? new Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "version.xml")).AbsoluteUri;
			Scenes.Register();
			// Splash is built only after Register has filled the scene table.
			Engine.BuildScene("splash");
		}

		/// <summary>
		/// Both ad flags are always set together. The "ads" command calls this with true only for
		/// "on".
		/// </summary>
		static void SetAds(bool on) { AdsorbAdsManager.adsAvailable = on; Advertisement.adsAvailable = on; }

		/// <summary>
		/// Each line is one command. Blank lines and lines starting with # are skipped and print
		/// nothing. Every other line is echoed after "&gt; " before it runs. Most commands end by
		/// running one frame so the game reacts to them.
		/// </summary>
		public void Run(string line)
		{
			// Splitting into at most two parts keeps the whole argument together: "tap PlayButton
			// 2" gives "tap" and "PlayButton 2".
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			Engine.Out.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "wait":
					// Seconds become a frame count rounded to the nearest frame. For example,
					// "wait 1.5" with a deltaTime of 0.02 gives 75 frames. The invariant culture
					// makes "1.5" parse the same under any system locale.
					int frames = (int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Engine.deltaTime);
					for (int i = 0; i < frames && !Quit; i++) Engine.Frame();
					break;
				case "tap": Tap(arg); break;
				case "click": Click(arg); break;
				case "key":
					// Escape is the only key handled. Any other key falls through to the
					// unknown-command message.
					if (arg != "escape") goto default;
					Input.QueueKey(KeyCode.Escape);
					Engine.Frame();
					break;
				case "pause":
				case "resume":
					// One broadcast handles both commands: the argument is true for "pause" and
					// false for "resume".
					Engine.Broadcast("OnApplicationPause", words[0] == "pause");
					Engine.Frame();
					break;
				case "answer":
					AndroidDialogResult result;
					// The argument is upper-cased before parsing, so "yes" and "YES" match the
					// same AndroidDialogResult. A name that does not parse, or a dialog that does
					// not accept the answer, prints "no dialog for".
					if (!Enum.TryParse(arg.ToUpperInvariant(), out result) || !AndroidPopUp.Answer(result)) Engine.Out.WriteLine("no dialog for " + arg);
					Engine.Frame();
					break;
				case "show": Show(); break;
				case "quit":
					// OnApplicationQuit is broadcast before the flag is set, and no frame runs
					// afterwards.
					Engine.Broadcast("OnApplicationQuit");
					Engine.quitRequested = true;
					break;
				case "ads": SetAds(arg == "on"); break;
				case "adgui": AdsorbAdsManager.hasOwnGUI = arg == "on"; break;
				case "install": PackageManager.installed.Add(arg); break;
				case "signout": PlayGamesPlatform.Instance.SignOut(); break;
				default: Engine.Out.WriteLine("unknown command: " + line.Trim()); break;
			}
		}

		/// <summary>"NAME" or "NAME N": the Nth active object of that name.</summary>
		static GameObject FindTarget(string arg)
		{
			// A trailing number picks the Nth match: "PlayButton 2" gives the name "PlayButton"
			// and index 2. If the last word is not a number, TryParse leaves index at 0, so it is
			// reset to 1 and the whole argument is used as the name.
			string name = arg;
			int index = 1, space = arg.LastIndexOf(' ');
			if (space > 0 && int.TryParse(arg.Substring(space + 1), out index)) name = arg.Substring(0, space);
			else index = 1;
			// Matches come in Engine.objects order, and only objects that are not destroyed and
			// are active in the hierarchy count. An index of 0 or less skips nothing, so it picks
			// the first match.
			GameObject found = Engine.objects.Where(go => go.name == name && !go.destroyed && go.activeInHierarchy).Skip(index - 1).FirstOrDefault();
			if (found == null) Engine.Out.WriteLine("no active object " + arg);
			return found;
		}

		/// <summary>A touch at the object's position, and OnMouseDown on the collider there.</summary>
		void Tap(string arg)
		{
			GameObject target = FindTarget(arg);
			if (target != null)
			{
				// The raycast runs at the target's position, so OnMouseDown goes to whatever
				// collider lies there, not always to the target. ToArray copies the component list
				// so handlers can change it while the loop runs.
				Vector3 point = target.transform.position;
				Input.QueueTouch(point);
				RaycastHit2D hit = Physics2D.Raycast(point, Vector2.zero);
				if (hit.collider != null)
					foreach (Component c in hit.collider.gameObject.components.ToArray()) Engine.Send(c, "OnMouseDown");
			}
			// A frame runs even when no target was found, so each tap advances time by one frame.
			Engine.Frame();
		}

		void Click(string arg)
		{
			GameObject target = FindTarget(arg);
			// Clicks call onClick directly, without a raycast, and only on an enabled,
			// interactable Button. A missing target has already been reported by FindTarget.
			Button button = target == null ? null : target.GetComponent<Button>();
			if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
			else if (target != null) Engine.Out.WriteLine("not clickable: " + arg);
			Engine.Frame();
		}

		/// <summary>The scene, and each active object with its text.</summary>
		void Show()
		{
			// No frame runs here. TextMesh text is listed even when the component is disabled,
			// unlike Text, and "(not clickable)" uses the same test as Click.
			StringBuilder sb = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				sb.Append("  ").Append(go.name);
				Text text = go.GetComponent<Text>();
				TextMesh mesh = go.GetComponent<TextMesh>();
				if (text != null && text.enabled) sb.Append(" \"").Append(text.text).Append('"');
				if (mesh != null) sb.Append(" \"").Append(mesh.text).Append('"');
				Button button = go.GetComponent<Button>();
				if (button != null && !(button.enabled && button.interactable)) sb.Append(" (not clickable)");
				sb.Append('\n');
			}
			Engine.Out.Write(sb.ToString());
		}

		public static int Main(string[] args)
		{
			string data = "data", versionUrl = null;
			// Arguments are read in flag-and-value pairs. Unknown flags are skipped, and a last
			// flag with no value is ignored.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--version-url") versionUrl = args[i + 1];
			}
			Player player = new Player(data, versionUrl);
			string line;
			while (!player.Quit && (line = Console.ReadLine()) != null) player.Run(line);
			// When input ends without a quit command, this still broadcasts OnApplicationQuit. The
			// exit code is always 0.
			if (!player.Quit) player.Run("quit");
			return 0;
		}
	}
}
