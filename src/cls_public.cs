using UnityEngine;

/// <summary>
/// The player's saved details; each is "" when never saved.
/// </summary>
public class cls_public {

	public static string getEmail () {
		return PlayerPrefs.GetString ("email");
	}

	public static string getName () {
		return PlayerPrefs.GetString ("name");
	}
}
