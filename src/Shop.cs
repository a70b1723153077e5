/*
 * Runs the shop screen on top of PlayerPrefs, which holds every balance: coins, the danlua,
 * tenlua, khien and bom stocks, and the dan1 level with its price cost1. Start seeds defaults for
 * missing keys, fixes the other four prices and routes all five buy buttons to OnClick. Each
 * purchase checks the coin balance, subtracts the price and adds to a stock. Update redraws every
 * label from PlayerPrefs each frame, so a purchase needs no explicit refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class Shop : MonoBehaviour
{
	public tk2dButton btnBuy1,btnBuy2,btnBuy3,btnBuy4,btnBuy5;
	public tk2dTextMesh txtMoney,txtLevel1,txtCost1,txtDanLua,txtTenLua,txtKhien,txtBom;
	private int cost2,cost3,cost4,cost5;
	public AudioClip buySound;
	void Start ()
	{
		// Only absent keys are written, so existing progress survives. The defaults exist before
		// any click can read them.
		DataManager ();
		btnBuy1.ButtonDownEvent += OnClick;
		btnBuy2.ButtonDownEvent += OnClick;
		btnBuy3.ButtonDownEvent += OnClick;
		btnBuy4.ButtonDownEvent += OnClick;
		btnBuy5.ButtonDownEvent += OnClick;
		cost2 = 300;
		cost3 = 300;
		cost4 = 400;
		cost5 = 200;
	}
	void DataManager(){
		if (!PlayerPrefs.HasKey ("bestscore")) {
			PlayerPrefs.SetInt("bestscore",0);
		}
		if (!PlayerPrefs.HasKey ("danlua")) {
			PlayerPrefs.SetInt("danlua",1000);
		}
		if (!PlayerPrefs.HasKey ("tenlua")) {
			PlayerPrefs.SetInt("tenlua",50);
		}
		if (!PlayerPrefs.HasKey ("khien")) {
			PlayerPrefs.SetInt("khien",2);
		}
		if (!PlayerPrefs.HasKey ("bom")) {
			PlayerPrefs.SetInt("bom",2);
		}
		if (!PlayerPrefs.HasKey ("coin")) {
			PlayerPrefs.SetInt("coin",0);
		}
		if (!PlayerPrefs.HasKey ("dan1")) {
			PlayerPrefs.SetInt("dan1",2);
		}
		if (!PlayerPrefs.HasKey ("cost1")) {
			PlayerPrefs.SetInt("cost1",1000);
		}
	}

	void OnClick (tk2dButton bt)
	{
		switch (bt.name) {
		case ("Btn_Buy1"):
				// A dan1 upgrade is allowed while the level is at most 5. Each upgrade raises the
				// level by one and the next price by 2000. Example from the defaults: with 1000
				// coins, level 2 at cost 1000 becomes coins 0, level 3 and cost 3000. A purchase
				// at level 5 reaches 6, after which the check fails.
				if(PlayerPrefs.GetInt("dan1") <=5 && PlayerPrefs.GetInt("coin")>=PlayerPrefs.GetInt("cost1")){
				PlayerPrefs.SetInt("dan1",PlayerPrefs.GetInt("dan1")+1);
				PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - PlayerPrefs.GetInt("cost1"));
				PlayerPrefs.SetInt("cost1",PlayerPrefs.GetInt("cost1")+2000);
				GetComponent<AudioSource>().PlayOneShot(buySound);
					}
				break;
			case ("Btn_Buy2"):
			// The other four items have fixed prices. With too few coins, the click does nothing.
			if(PlayerPrefs.GetInt("coin")>=cost2){
				PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - cost2);
				PlayerPrefs.SetInt("danlua",PlayerPrefs.GetInt("danlua") + 1000);
				GetComponent<AudioSource>().PlayOneShot(buySound);
			}
				break;
			case ("Btn_Buy3"):
			if(PlayerPrefs.GetInt("coin")>=cost3){
				PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - cost3);
				PlayerPrefs.SetInt("tenlua",PlayerPrefs.GetInt("tenlua") + 50);
				GetComponent<AudioSource>().PlayOneShot(buySound);
			}
				break;
			case ("Btn_Buy4"):
			if(PlayerPrefs.GetInt("coin")>=cost4){
				PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - cost4);
				PlayerPrefs.SetInt("khien",PlayerPrefs.GetInt("khien") + 1);
				GetComponent<AudioSource>().PlayOneShot(buySound);
			}
				break;
			case ("Btn_Buy5"):
			if(PlayerPrefs.GetInt("coin")>=cost5){
				PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - cost5);
				PlayerPrefs.SetInt("bom",PlayerPrefs.GetInt("bom") + 1);
				GetComponent<AudioSource>().PlayOneShot(buySound);
			}
				break;
		}
	}
	// Update is called once per frame
	void Update ()
	{   
		 GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat ("volumeeffect");

		txtMoney.text = PlayerPrefs.GetInt ("coin").ToString ();
		// This mirrors the purchase cap: above level 5 the labels show "Max" and "000" instead of
		// the stored level and price.
		if(PlayerPrefs.GetInt("dan1") <=5)
		{
		 txtLevel1.text = "Lv."+PlayerPrefs.GetInt("dan1").ToString();
		 txtCost1.text = PlayerPrefs.GetInt("cost1").ToString();
		}
		else
		{
			txtLevel1.text = "Max";
			txtCost1.text = "000";
		}
		txtDanLua.text = PlayerPrefs.GetInt ("danlua").ToString ();
		txtTenLua.text = PlayerPrefs.GetInt ("tenlua").ToString ();
		txtKhien.text = PlayerPrefs.GetInt ("khien").ToString ();
		txtBom.text = PlayerPrefs.GetInt ("bom").ToString ();
	}
}
