/*
 * Captures the current screen as a PNG, writes it under the app's persistent data path and hands
 * it, with a caption and link, to the Android share flow. takeScreenshot starts the coroutine.
 * After the share activity is launched it waits one second and increments the "share" achievement
 * counter.
 */
using UnityEngine;
using System.Collections;

public class Screenshot : MonoBehaviour {
    public string destinationFolder = "Ixdeza";
    public string shareText = "aku dapet segini! kamu dapet berapa??";
    public string url = "http://studio.example";
    
    IEnumerator shareScreenshot()
    {
        // Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
        yield return new WaitForEndOfFrame();
        Texture2D screenshotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenshotTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshotTex.Apply();
        
        byte[] dataToSave = screenshotTex.EncodeToPNG();
        // The PNG bytes are already in dataToSave, so the texture is destroyed right away to free
        // its memory.
        Destroy(screenshotTex);
        
        // destinationFolder is joined to the timestamp as a file-name prefix, not used as a
        // directory, so the file sits directly in persistentDataPath as prefix plus
        // HHmmss-dd-MM-yyyy.png.
        string destination = System.IO.Path.Combine(Application.persistentDataPath, destinationFolder + System.DateTime.Now.ToString("HHmmss-dd-MM-yyyy") + ".png");
        // save to persistent data in default
        string textShare = this.shareText + " " + this.url;
        
        System.IO.File.WriteAllBytes(destination, dataToSave);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
        
        // add extra to share
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), textShare);
           	
        // share to share
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // startActivity runs on Unity's current Android activity, which opens the system share
        // flow for this intent.
        currentActivity.Call("startActivity", intentObject);

        // The counter is raised after a fixed one-second wait; nothing checks whether the user
        // actually completed a share.
        yield return new WaitForSeconds (1);
        Debug.Log("share complete");
        int shareTime = AchievementManager.Instance.getAchievementValue("share");
        shareTime ++;
        AchievementManager.Instance.SetAchievementValue("share", shareTime);
    }

	public void takeScreenshot()
	{
		StartCoroutine(shareScreenshot());
	}
}
