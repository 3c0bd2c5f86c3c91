// Stand-in for the Android native plugin: the phone's dialogs (each prints itself and completes
// when the player answers it), local notifications and the package manager.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED, CLOSED }

public class AndroidPopUp
{
	/// <summary>Open dialogs, the newest last.</summary>
	public static readonly List<AndroidPopUp> open = new List<AndroidPopUp>();
	public event Action<AndroidDialogResult> OnComplete;

	protected AndroidPopUp(string kind, string title, string message, params string[] buttons)
	{
		open.Add(this);
		Engine.Out.WriteLine(kind + ": " + title + " | " + message + " [" + string.Join("/", buttons) + "]");
	}

	/// <summary>Completes the newest open dialog with the player's answer.</summary>
	public static bool Answer(AndroidDialogResult result)
	{
		if (open.Count == 0) return false;
		AndroidPopUp popUp = open[open.Count - 1];
		open.Remove(popUp);
		popUp.Completed(result);
		if (popUp.OnComplete != null) popUp.OnComplete(result);
		return true;
	}

	protected virtual void Completed(AndroidDialogResult result) { }
}

public class AndroidDialog : AndroidPopUp
{
	AndroidDialog(string title, string message, string yes, string no) : base("dialog", title, message, yes + "=YES", no + "=NO") { }
	public static AndroidDialog Create(string title, string message, string yes, string no) { return new AndroidDialog(title, message, yes, no); }
}

public class AndroidRateUsPopUp : AndroidPopUp
{
	string url;
	AndroidRateUsPopUp(string title, string message, string url) : base("rate dialog", title, message, "RATED", "REMIND", "DECLINED") { this.url = url; }
	public static AndroidRateUsPopUp Create(string title, string message, string url) { return new AndroidRateUsPopUp(title, message, url); }
	protected override void Completed(AndroidDialogResult result) { if (result == AndroidDialogResult.RATED) Application.OpenURL(url); }
}

public class AndroidMessage : AndroidPopUp
{
	AndroidMessage(string title, string message) : base("message", title, message, "CLOSED") { }
	public static AndroidMessage Create(string title, string message) { return new AndroidMessage(title, message); }
}

public class PackageManager
{
	static PackageManager instance;
	/// <summary>The installed packages, a setting.</summary>
	public static readonly List<string> installed = new List<string>();
	public static PackageManager Instance { get { return instance ?? (instance = new PackageManager()); } }
	public bool isAppInstalled(string packageName) { return installed.Contains(packageName); }
	public void launchApp(string packageName) { Engine.Out.WriteLine("launch app: " + packageName); }
}

namespace Prime31
{
	public class AndroidNotificationManager
	{
		static AndroidNotificationManager manager;
		public static AndroidNotificationManager instance { get { return manager ?? (manager = new AndroidNotificationManager()); } }

		public class Scheduled { public int id; public string title, message; public long delaySeconds; }
		public readonly List<Scheduled> scheduled = new List<Scheduled>();
		int nextId = 1;

		public event Action<int> OnNotificationIdLoaded;

		/// <summary>Raises OnNotificationIdLoaded with the id the app was launched from (0: none).</summary>
		public void LocadAppLaunchNotificationId()
		{
			// Always reports 0, as if the app had not been opened from a notification; the real
			// manager reports the id of the notification that launched the app.
			if (OnNotificationIdLoaded != null) OnNotificationIdLoaded(0);
		}

		public int ScheduleLocalNotification(string title, string message, long delaySeconds)
		{
			Scheduled n = new Scheduled { id = nextId++, title = title, message = message, delaySeconds = delaySeconds };
			scheduled.Add(n);
			// Only recorded and printed, so nothing is posted to the system; the real manager
			// shows the notification when the delay ends.
			Engine.Out.WriteLine("notification " + n.id + " in " + delaySeconds + "s: " + title + " | " + message);
			return n.id;
		}

		public void CancelAllLocalNotifications()
		{
			scheduled.Clear();
			Engine.Out.WriteLine("notifications cancelled");
		}
	}
}
