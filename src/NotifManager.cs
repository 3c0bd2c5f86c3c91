/*
 * A persistent singleton that schedules Android local notifications, one per NotificationData
 * entry. Each one is delayed by its entry's week, day, hour, minute and second offsets and carries
 * a message from messageList. ScheduleNotification subscribes to the notification manager's
 * id-loaded event and then requests the id. The handler cancels every pending local notification
 * and schedules the whole batch again. Resuming the app requests the id again, so when the event
 * follows, the batch is rebuilt counting from that moment.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;

/// <summary>
/// One scheduled notification: its offsets add up to a delay in seconds, and Id keeps the id
/// returned when it was last scheduled.
/// </summary>
[System.Serializable]
public class NotificationData
{

    public int week;
    public int day;
    public int hour;
    public int minute;
    public int second;

    private int id;

    public int Id { 
        get {
            return id;
        }
        set {
            id = value;
        }
    }
}

public class NotifManager : MonoBehaviour {

    public static NotifManager Instance;

    public string title;
    public string[] messageList;

    public NotificationData[] notifData;


    void Awake() {
        // Keeps the first instance across scene loads and destroys any later copy.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }

    private void OnNotificationIdLoaded(int notificationId) {
       // Cancelling first keeps repeated scheduling from stacking duplicate notifications.
       AndroidNotificationManager.instance.CancelAllLocalNotifications();
        Reschedule();
    }

    public void ScheduleNotification() {

        AndroidNotificationManager.instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
        AndroidNotificationManager.instance.LocadAppLaunchNotificationId();

    }

    private void Reschedule()
    {
        List<string> currentMessages = new List<string>();
        List<string> pickedUpMessage = new List<string>();

        foreach (string mess in messageList) {
            currentMessages.Add(mess);
        }

        foreach (NotificationData data in notifData)
        {
            // Example: week 1, day 0, hour 2, minute 30, second 0 gives 604800 + 7200 + 1800 =
            // 613800 seconds.
            int weekTime = data.week * 7 * 24 * 3600;
            int dayTime = data.day * 24 * 3600;
            int hourTime = data.hour * 3600;
            int minuteTime = data.minute * 60;

            int totalTime = weekTime + dayTime + hourTime + minuteTime + data.second;

            // The integer Random.Range excludes its upper bound, so any remaining message can be
            // picked.
            string mess = currentMessages[Random.Range(0, currentMessages.Count)];

            data.Id = AndroidNotificationManager.instance.ScheduleLocalNotification(title, mess, totalTime);
            currentMessages.Remove(mess);
            pickedUpMessage.Add(mess);
            // Once every message has been used, the lists swap so the used ones become available
            // again. With three messages and five entries, the first three entries each get a
            // different message.
            if (currentMessages.Count == 0) {
                List<string> temp = currentMessages;
                currentMessages = pickedUpMessage;
                pickedUpMessage = temp;
            }
        }
    }

    // Use this for initialization
    void Start () {
        Instance.ScheduleNotification();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
           
        }
        else
        {
            AndroidNotificationManager.instance.LocadAppLaunchNotificationId();
        }
    }
}
