using UnityEngine;

/// <summary>
/// The road carries the enemies, crates and coins down the screen. speed is static so that
/// Character.Die can stop it; Start sets it again, since statics outlive a replay.
/// </summary>
public class Road : MonoBehaviour {

	public static float speed;
	public float startSpeed;

	void Start () {
		speed = startSpeed;
	}

	void Update () {
		transform.Translate (Vector3.down * speed * Time.deltaTime);
	}
}
