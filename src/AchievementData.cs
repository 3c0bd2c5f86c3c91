/*
 * Serializable record for one achievement. The ids (own, Google Play, Apple), title, requirement
 * text, target value and hidden flag are fixed by the constructor. The current value and the
 * unlocked and claimed flags can be changed through setters. Nothing here compares currValue with
 * reqValue.
 */
using UnityEngine;


[System.Serializable]
public class AchievementData {
	
	private string _id;
	private string _GplayId;
    private string _AppleId;

	private string _title;

	private string _requirement;
	
	private int _reqValue;
	public Comparator comparator;

	private int _currValue;

	private bool _unlocked;
	private bool _claimed;
    private bool _hidden;


	/// <summary>
	/// currValue starts at 0 and unlocked and claimed start false, the C# defaults; hidden is false
	/// unless passed.
	/// </summary>
	public AchievementData(string id, string gplayID, string AppleID, string title, string requirement, int reqValue, Comparator comparator, bool hidden = false)
	{
		_id = id;
		_GplayId = gplayID;
        _AppleId = AppleID;
		_title = title;
		_requirement = requirement;
		_reqValue = reqValue;
		this.comparator = comparator;
        _hidden = hidden;
	}

	public string id 
	{
		get { return _id; }
	}
	public string GplayID
	{
		get	{ return _GplayId; }
	}
    public string AppleID
    {
        get { return _AppleId; }
    }

    public string title 
	{
		get { return _title; }
	}
		
	public string requirement 
	{
		get { return _requirement; }
	}
	public int reqValue 
	{
		get { return _reqValue; }
	}
	
	/// <summary>
	/// Setting this does not touch unlocked; the two are set independently.
	/// </summary>
	public int currValue 
	{
		get { return _currValue; }
		set { _currValue = value; }
	}
	
	public bool unlocked 
	{
		get { return _unlocked; }
		set { _unlocked = value; }
	}

	/// <summary>
	/// Nothing here stops claimed being set on an achievement that is still locked.
	/// </summary>
	public bool claimed 
	{
		get { return _claimed; }
		set { _claimed = value; }
	}

    public bool hidden
    {
        get { return _hidden; }
    }
};
