/*
 * Drives one achievement row. SetData binds the data and the checker, finds the child widgets by
 * name and picks the logo from four sprites: locked, unlocked but unclaimed, claimed, and
 * equipped. A click claims an unclaimed achievement through AchievementDatabase or equips a
 * claimed one through the checker. The button is enabled only for unlocked rows.
 */
using UnityEngine.UI;
using UnityEngine;


public class AchievementItem : MonoBehaviour {

	private AchievementData acData;
	private Text title, description, progress, claimText;
	private Image logo;

	private AchievementChecker acChecker;

	//Achievement Logos
	public Sprite lockedLogo, unclaimedLogo, unlockedLogo, equipedLogo;


    public AchievementData achievementData
    {
        get { return acData; }
    }

	void Awake()
	{
	}

	void Start () 
	{

	}

	private void Init()
	{

	}
    
	public void SetData(AchievementData ad, AchievementChecker acChecker, int count)
	{
		acData = ad;
		this.acChecker = acChecker;
		// Needs children named exactly "Title", "Deskripsi", "Image", "Progress" and "ClaimText",
		// or GetComponent is called on null and throws.
		title 		= transform.FindChild("Title"			).GetComponent<Text>();
		description = transform.FindChild("Deskripsi"	 	).GetComponent<Text>();
		logo 		= transform.FindChild("Image"			).GetComponent<Image>();
		progress 	= transform.FindChild("Progress"		).GetComponent<Text>();
		claimText 	= transform.FindChild("ClaimText"		).GetComponent<Text>();
		
		// count is zero-based, so count 0 shows "1. " before the title.
		title.text = (count + 1).ToString () + ". " + acData.title;

        if (ad.hidden)
            description.text = "????";

        if (acData.unlocked)
		{
			GetComponent<Button>().enabled = true;
			progress.enabled = false;
			if (acData.claimed)
			{
				logo.sprite = unlockedLogo;
				claimText.enabled = false;
				
			}
			else
			{
				logo.sprite = unclaimedLogo;
				claimText.enabled = true;
			}
		}
		else
		{
			claimText.enabled = false;
			logo.sprite = lockedLogo;
			GetComponent<Button>().enabled = false;
			
			progress.enabled = true;
			progress.text = acData.currValue + "/" + acData.reqValue;
            if (ad.hidden)
                description.text = "????";
		}
		// Matches by title. If two achievements share the saved title, each equips in turn and the
		// last one built stays equipped.
		if (acChecker.GetEquipedTitle ().Equals (acData.title) )
		{
			Equip();
		}
	}
	

	public void Clicked()
	{
		// Locked rows can't reach this because their button is disabled, so a click on an
		// unclaimed row always claims.
		if (!acData.claimed)
		{
			AchievementDatabase.Instance.Claim(acData);
			claimText.enabled = false;
			logo.sprite = unlockedLogo;
		}
		else
		{
			Equip();
		}
	}

	/// <summary>
	/// The checker is called first so it resets the old item's logo before this one gets
	/// equipedLogo. In the other order, re-equipping the same item would end up showing
	/// unlockedLogo.
	/// </summary>
	public void Equip()
	{
        

        acChecker.EquipAchievement (this);
		logo.sprite = equipedLogo;

       

    }
    /// <summary>
    /// Skips locked or already claimed items, so ClaimAllUnclaimed may call it on every row.
    /// </summary>
    public void ClaimAchievement()
    {
        if (!acData.claimed && acData.unlocked)
        {
            AchievementDatabase.Instance.Claim(acData);
            claimText.enabled = false;
            logo.sprite = unlockedLogo;
        }
    }
	/// <summary>
	/// Assumes the item is claimed, so it shows unlockedLogo.
	/// </summary>
	public void UnEquip()
	{
		logo.sprite = unlockedLogo;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
