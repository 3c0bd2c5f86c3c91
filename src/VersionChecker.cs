/*
 * A persistent singleton that compares the version in a local XML resource with one downloaded at
 * startup. For a newer Android version it shows an update dialog. Start reads the local entry for
 * each platform and starts the download, and the coroutine parses the remote XML and takes the
 * dialog texts from it. Closing the dialog may open the store or quit the app. Every dialog result
 * then raises onPopUpClosed, which the splash scene uses to continue.
 */
using UnityEngine;
using System.Collections;

public class VersionChecker : MonoBehaviour
{
    public static VersionChecker Instance;

    public string xmlDestinationFolder = "https://updates.example/version.xml";

    private GameVersion.Version currentAndroidVersion;
    private GameVersion.Version currentIosVersion;
    private string updatePopUpTitle = "New Update Available!";
    private string updateImportantMessage = "You need to update this game to continue playing";
    private string updateNotImportantMessage = "Please kindly check store to update";
    private string rateUrl = "market://details?id=com.example.shapeitup";
    private string levelNameOnLoading = string.Empty;

    private GameVersion loadedVersion;

    private bool isImportantUpdate;

    /// <summary>
    /// Set when the dialog is shown; while it is true, SplashScript waits for the close event
    /// instead of starting the game.
    /// </summary>
    public bool popupShown = false;

    public OnPopupClosed onPopUpClosed;

    public delegate void OnPopupClosed();

    void Awake() {
        if (Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
        GameVersion version = XmlIO.LoadXml<GameVersion>("version");

        // If several entries share a platform, the last one in the local file wins.
        foreach (GameVersion.Version ver in version.versions)
        {
            if (ver.platform.Equals("android"))
            {
                currentAndroidVersion = ver;
            }
            if (ver.platform.Equals("ios"))
            {
                currentIosVersion = ver;
            }
            Debug.Log("current version id:" + ver.number + ",platform:" + ver.platform + " ,important:" + ver.important);
        }

        // Remembered so the dialog appears only if the player is still on the scene that started
        // the check.
        levelNameOnLoading = Application.loadedLevelName;

        StartCoroutine("LoadVersionFromWeb");
    }

    IEnumerator LoadVersionFromWeb()
    {
        WWW www = new WWW(xmlDestinationFolder);
        yield return www;

        // When the download fails, no dialog appears and popupShown stays false.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            yield break;
        }

        string webXmlText = www.text;

        loadedVersion = XmlIO.LoadXmlFromText<GameVersion>(webXmlText);

        foreach (GameVersion.Version ver in loadedVersion.versions)
        {
            Debug.Log("current version id:" + ver.number + ",platform:" + ver.platform + " ,important:" + ver.important);

            // Each entry overwrites the texts before its own check, so the dialog shows the texts
            // of the entry that triggered it.
            updatePopUpTitle = ver.popuptitle;
            updateImportantMessage = ver.importantdesc;
            updateNotImportantMessage = ver.notimportantdesc;

            // Example: a local Android number of 3 and a remote number of 4 shows the dialog; a
            // remote number of 3 does not.
            if (ver.platform.Equals("android") && ver.number > currentAndroidVersion.number && 
                Application.loadedLevelName.Equals(levelNameOnLoading))
            {
                ShowAndroidPopUp(ver.important);
            }
        }

    }

    private void ShowiOSPopUp(bool important) { 
    
    }

    private void ShowAndroidPopUp(bool important)
    {
        isImportantUpdate = important;
        popupShown = true;
        string msg = important ? updateImportantMessage : updateNotImportantMessage;
        AndroidDialog updatePopup = AndroidDialog.Create(updatePopUpTitle, msg, "Okay", "Skip");
        updatePopup.OnComplete += onDialogClose;
    }

    private void onDialogClose(AndroidDialogResult result)
    {
        switch (result)    //чекаем результат диалога
        {
            case AndroidDialogResult.YES:         //если пользователь нажал Да
                // Opens the store page. For an important update the app then quits, as it also
                // does on the other button.
                Application.OpenURL(rateUrl);
                if (isImportantUpdate)
                {
                    Application.Quit();
                }
                break;
            case AndroidDialogResult.NO:              //если пользователь нажал нет
                if (isImportantUpdate)
                {
                    Application.Quit();
                }
                break;
        }
        // Raised for every dialog result, including after Quit has been requested.
        onPopUpClosed();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
