/*
 * Controls the splash scene. Start activates the play games service and subscribes StartGame to
 * VersionChecker's popup-closed event. WaitForUpdate switches scenes at once unless the update
 * popup is showing; in that case, closing the popup calls StartGame.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SplashScript : MonoBehaviour
{

    public SceneSwitcher sceneSwitcher;

    public string nextSceneName;


    // Use this for initialization
    void Start()
    {
        PlayGameServiceHelper.Instance.ActivatePlayGamesService();
        VersionChecker.Instance.onPopUpClosed += StartGame;
    }

    public void InitializePlugins()
    {
    }

    public void LoginPlayGames()
    {
        // Login is skipped when there is no network.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;
        PlayGameServiceHelper.Instance.DoLogin();
    }

    public void WaitForUpdate()
    {
        if (VersionChecker.Instance.popupShown)
            return;
        StartGame();
    }

    public void StartGame()
    {
        Debug.Log("start game");
        // Unsubscribing keeps a later popup close from switching scenes a second time.
        VersionChecker.Instance.onPopUpClosed -= StartGame; 
        sceneSwitcher.SwitchScene(nextSceneName);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
