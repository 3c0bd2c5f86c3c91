/*
 * Holds one named counter: a string key paired with an integer value.
 */
using UnityEngine;

public class Achievable {

	public string key;
	public int value;

	public Achievable(string key, int value)
	{
		this.key = key;
		this.value = value;
	}
}
