/*
 * Keeps the equipped achievement title, shows it on textGelar's TextMesh and stores it in
 * PlayerPrefs under "equiped_title", with "Pemain" when nothing is saved. AchievementItem rows
 * call EquipAchievement when equipped, and the checker first resets the logo of the item equipped
 * before. The list of rows arrives through setAchievementItemContent, which must happen before
 * ClaimAllUnclaimed is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementChecker : MonoBehaviour {

	private string equipedTitle;
	private AchievementDatabase achievementDatabase = AchievementDatabase.Instance;

    private AchievementItem equipedAchievement;

    public GameObject textGelar;

    private List<AchievementItem> contents;

    public bool enableAnalytic = false;

	void Start () {
		GetEquipedTitle ();
	}

	public void setAchievementItemContent(List<AchievementItem> contents)
    {
        this.contents = contents;
    }

	/// <summary>
	/// Reads PlayerPrefs on every call and refreshes the cached field, so rows get the saved title
	/// even before Start has run.
	/// </summary>
	public string GetEquipedTitle()
	{
		equipedTitle = PlayerPrefs.GetString ("equiped_title", "Pemain");
		return equipedTitle;
	}

	private void SaveEquipedTitle()
	{
		PlayerPrefs.SetString ("equiped_title", equipedTitle);
	}

	public void ClaimAllUnclaimed()
    {
        // Throws NullReferenceException if setAchievementItemContent was never called.
        foreach (AchievementItem content in contents)
        {
            content.ClaimAchievement();
        }
    }


    public void EquipAchievement(AchievementItem newEquiped)
    {

        if (equipedAchievement != null)
        {
            equipedAchievement.UnEquip();

        }


        // Re-equipping the current item only calls its UnEquip and returns without saving;
        // AchievementItem.Equip then sets the equipped logo again.
        if (equipedAchievement == newEquiped) return;
        equipedAchievement = newEquiped;
        equipedTitle = equipedAchievement.achievementData.title;
        SaveEquipedTitle();
        textGelar.GetComponent<TextMesh>().text = equipedTitle;

        if (enableAnalytic)
        {
            // Requires a scene object named "GAv3" carrying GoogleAnalyticsV3.
            GoogleAnalyticsV3 ga = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
            ga.LogEvent("achievement", "equiped", newEquiped.achievementData.title, 1);
        }
    }

    // Update is called once per frame
    void Update()
	{
	}
}
