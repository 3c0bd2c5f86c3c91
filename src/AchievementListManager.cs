/*
 * Builds the achievement list in Awake, cloning itemListReference once for each AchievementData in
 * the database. It makes contentRoot tileHeight times the row count tall and shifts it so the list
 * starts at the top of the mask. Then it hides the template, moves the rows under contentRoot and
 * passes them to the checker for ClaimAllUnclaimed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchievementListManager : MonoBehaviour {

	private List<AchievementItem> contents;
	public GameObject contentRoot, mask;
	private AchievementDatabase achievementReference = AchievementDatabase.Instance;
	public AchievementChecker acChecker;
	public GameObject itemListReference;

	public float tileHeight = 85f;

	void Awake()
	{
		contents = new List<AchievementItem>();
        
		int count = 0;
		foreach (AchievementData ad in achievementReference.AchievementList)
		{
			// The template is still active here, so the clones are too; it is hidden only after
			// the loop.
			GameObject newItem = GameObject.Instantiate (itemListReference);
			newItem.transform.parent = contentRoot.transform.parent;
			newItem.transform.localScale = Vector3.one;
			AchievementItem newItemClass = newItem.GetComponent<AchievementItem> ();
			// count gives the one-based number shown in each row's title.
			newItemClass.SetData (ad, acChecker, count);
			
			contents.Add (newItemClass);
			count++;
		}
		RectTransform tempRoot = contentRoot.GetComponent<RectTransform> ();
		RectTransform tempMask = mask.GetComponent<RectTransform> ();
		
		// The position is saved and restored so that any shift SetHeight causes is undone before
		// the offset below.
		Vector3 originalPos = tempRoot.localPosition;
		
		tempRoot.SetHeight (tileHeight * contents.Count);
		tempRoot.localPosition = originalPos;
		
		// With 10 rows at 85 the height is 850; with a 400 mask the y drops by 425 - 200 = 225. If
		// both rects share a centre and centred pivots, their top edges then line up.
		tempRoot.localPosition = new Vector3 (originalPos.x, originalPos.y - ((tempRoot.rect.height / 2) - (tempMask.rect.height / 2)), originalPos.z);
		
        itemListReference.SetActive (false);

		//reparent content
		AutoReparent();

        acChecker.setAchievementItemContent(contents);
        	
	}

	void AutoReparent()
	{
		RectTransform tempRectTransform = contentRoot.GetComponent<RectTransform>();

		// The rows are moved under contentRoot only after it has been resized and positioned.
		foreach (AchievementItem ai in contents)
		{
			RectTransform itemRect = ai.gameObject.GetComponent<RectTransform>();
			itemRect.SetParent(tempRectTransform);
		}
    }
	// Use this for initialization
	void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
