using UnityEngine;

/// <summary>
/// Hands the six drop prefabs set in the scene to the enemies: item_bom, item_danlua, item_khien,
/// item_mau, item_tenlua and, at index 5, the common drop, the coin.
/// </summary>
public class LoadItem : MonoBehaviour {

	public GameObject[] items;
	public static GameObject[] listOfItem;

	void Awake () {
		listOfItem = items;
	}
}
