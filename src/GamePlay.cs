using UnityEngine;

/// <summary>
/// Scene controller: the score is the whole part of the distance the road has travelled, so it
/// stops when the player dies and the road stops.
/// </summary>
public class GamePlay : MonoBehaviour {

	public static int score;
	private float distance;

	void Start () {
		score = 0;
	}

	void Update () {
		distance += Road.speed * Time.deltaTime;
		score = (int)distance;
	}
}
