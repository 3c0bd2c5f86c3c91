/*
 * Shows a badge with the number of achievements that are unlocked but not claimed, and hides
 * itself when there are none. The count is only taken in Start, so claims made later don't change
 * it.
 */
using UnityEngine;
using System.Collections;

public class NotifChecker : MonoBehaviour {


	private AchievementDatabase achievementDatabase = AchievementDatabase.Instance;

	// Use this for initialization
	void Start () {
		int unclaimedCount = GetUnclaimedCount ();

		if ( unclaimedCount == 0 )
		{
			gameObject.SetActive (false);
			return;
		}
		gameObject.SetActive (true);

		// Needs a child named "number" with a TextMesh.
		transform.FindChild("number").GetComponent<TextMesh>().text = unclaimedCount.ToString();
	}
	

    public int GetUnclaimedCount()
    {
        ArrayList ach = achievementDatabase.AchievementList;

        int count = 0;
        // Each ArrayList entry is cast to AchievementData; any other type throws
        // InvalidCastException.
        foreach (AchievementData ad in ach)
        {
            if (ad.unlocked && !ad.claimed)
            {
                count++;
            }
        }

        return count;
    }
    // Update is called once per frame
    void Update () {
	
	}
}
