// The host: plays the Unity engine's part for the game's scripts. It builds the scenes "Menu",
// "GamePlay" and "HighScore" (a blank placeholder) in code, wired as the editor's scenes are, runs
// frames of 1/60 s and reads the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and then drives them through Host. Command words go to Do,
/// which changes input, statics or components and runs frames as the command requires. Host.Load
/// must have run once, through Start, before Do is used.
/// </summary>
public static class Game
{
	/// <summary>
	/// One frame is 1/60 s, about 0.0167 s. The wait command turns seconds into a count of these
	/// frames.
	/// </summary>
	public const float Step = 1f / 60f;

	// slide music|sound: the slider object and the Menu method that its change calls.
	static readonly Dictionary<string, string> sliders = new Dictionary<string, string> { { "music", "Music" }, { "sound", "Effect" } };

	/// <summary>
	/// All three builders are registered before loading, because Host.Load runs the builder stored
	/// under the name and Application.LoadLevel refuses any name that is not registered.
	/// </summary>
	public static void Start(string scene = "Menu")
	{
		Host.Register("Menu", BuildMenu);
		Host.Register("GamePlay", BuildGamePlay);
		// The HighScore scene holds only a camera.
		Host.Register("HighScore", () => Camera());
		Host.Load(scene);
		// This one frame runs Start on the new scene's active behaviours, so the first command
		// sees a started scene.
		Host.Frame(Step);
	}

	public static string Do(string line)
	{
		// A run of spaces counts as one separator. An empty or blank line gives no words and goes
		// to the empty case, which returns an empty string.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.Length == 0 ? "" : a[0]) {
			case "":
				break;
			case "click":
				// The first match in creation order wins. It must be active in the hierarchy and
				// carry a tk2dButton, so the hidden buttons under bgOver can't be clicked.
				// OnMouseDown reaches each of its MonoBehaviours at once, without running a frame.
				GameObject button = Host.Objects.FirstOrDefault(o => o.name == a[1] && o.activeInHierarchy && o.GetComponent<tk2dButton>());
				(button ?? throw new ArgumentException("no active button " + a[1])).SendMessage("OnMouseDown");
				break;
			case "hold":
				// The mouse stays held at (x, y) until release. Nothing runs until a later wait or
				// key.
				Host.Hold(Number(a[1]), Number(a[2]));
				break;
			case "release":
				Host.Release();
				break;
			case "key":
				Host.Press(Enum.Parse<KeyCode>(a[1]));
				// Frame clears the pressed keys at its end, so GetKeyDown is true only during this
				// one frame's Update.
				Host.Frame(Step);
				break;
			case "slide":
				// An unknown slider name throws, and the error is reported. For example, "slide
				// sound 0.5" sets Slider_Effect to 0.5 and sends ChangeVolumeEffect to the Menu
				// object.
				string part = sliders[a[1]];
				// Find sees only active objects, so outside the Menu scene this reports "no slider
				// here".
				GameObject slider = GameObject.Find("Slider_" + part) ?? throw new ArgumentException("no slider here");
				slider.GetComponent<Slider>().value = Number(a[2]);
				// The new value is already in place when the Menu's ChangeVolume method is called.
				GameObject.Find("Menu").SendMessage("ChangeVolume" + part);
				break;
			case "weapon":
				// This sets the static directly and runs no frame.
				Character.LoaiDan = int.Parse(a[1]);
				break;
			case "wait":
				// Seconds are rounded to whole frames. "wait 0.5" gives 0.5 / (1/60) = 30 frames,
				// "wait 0.01" rounds 0.6 up to 1, and "wait 0.005" rounds 0.3 down to 0 and runs
				// none. Quitting stops the count early.
				for (int i = (int)Math.Round(Number(a[1]) / Step); i > 0 && !Host.quit; i--) {
					Host.Frame(Step);
				}
				break;
			case "show":
				return Show();
			default:
				return "error: unknown command '" + a[0] + "' (click, hold, release, key, slide, weapon, wait, show)";
			}
		} catch (Exception e) {
			// A missing argument, a bad number, an unknown key or slider, or a thrown
			// ArgumentException becomes this single reply, so the input loop keeps going.
			return "error: " + line + ": " + e.Message;
		}
		// Commands that only change state reply with an empty string, which Program does not
		// print.
		return "";
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// There is one line per active object, in creation order, as name, tag, x, y and scale x. For
	/// example, "Btn_Play Untagged 0.00 1.00 1.00". The object's text is added in quotes when it
	/// has a tk2dTextMesh. Objects under the inactive Prefabs holder are skipped.
	/// </summary>
	static string Show()
	{
		StringBuilder s = new StringBuilder("scene " + Host.scene + "\n");
		foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy)) {
			Vector3 p = o.transform.position;
			tk2dTextMesh text = o.GetComponent<tk2dTextMesh>();
			s.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00} {3:0.00} {4:0.00}{5}", o.name, o.tag, p.x, p.y, o.transform.localScale.x, text ? " \"" + text.text + "\"" : ""));
		}
		// Only prefs that have been set appear, sorted by key. Values print in the invariant
		// culture.
		return s + "prefs " + string.Join(" ", Host.Prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
	}

	/// <summary>
	/// x and y are world coordinates, because the parent is set first and the position setter
	/// subtracts the parent's position. For example, Btn_De at (-1, -7) under bgMode at (0, -7)
	/// gets the local offset (-1, 0). z is always 0 here.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float scaleX = 1f, float scaleY = 1f, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.parent = parent ? parent.transform : null;
		g.transform.position = new Vector3(x, y, 0f);
		g.transform.localScale = new Vector3(scaleX, scaleY, 1f);
		return g;
	}

	/// <summary>
	/// While a scene is being built, AddComponent's wake call returns at once. Awake runs only
	/// after the builder returns, when Host.Load wakes the objects.
	/// </summary>
	static T Add<T>(string name, GameObject parent, float x = 0f, float y = 0f) where T : Component, new()
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	static GameObject Camera()
	{
		// The MainCamera tag is what lets Camera.main find this object.
		GameObject cam = Obj("MainCamera", null, 0f, 0f, 1f, 1f, "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}

	// Prefabs sit under an inactive holder: never updated, and their clones are active.
	static GameObject Prefabs()
	{
		GameObject holder = Obj("Prefabs", null, 0f, 0f);
		// Being inactive also hides prefabs from Find, from collisions and from Show.
		holder.SetActive(false);
		return holder;
	}

	/// <summary>
	/// The collider box is the position plus or minus half the scale. For example, the player, 0.5
	/// by 0.5 at (0, -2), spans x -0.25 to 0.25 and y -2.25 to -1.75.
	/// </summary>
	static GameObject Solid(string name, GameObject parent, float x, float y, float scaleX, float scaleY, string tag)
	{
		GameObject g = Obj(name, parent, x, y, scaleX, scaleY, tag);
		g.AddComponent<BoxCollider2D>();
		return g;
	}

	static void BuildMenu()
	{
		Camera();
		GameObject prefabs = Prefabs();
		GameObject root = Obj("Menu", null, 0f, 0f);
		root.AddComponent<AudioSource>();
		Menu menu = root.AddComponent<Menu>();
		menu.btnPlay = Add<tk2dButton>("Btn_Play", root, 0f, 1f);
		menu.btnScore = Add<tk2dButton>("Btn_Score", root, 0f, 0.5f);
		menu.btnSetting = Add<tk2dButton>("Btn_Setting", root, 0f, 0f);
		menu.btnShop = Add<tk2dButton>("Btn_Shop", root, 0f, -0.5f);
		menu.btnQuit = Add<tk2dButton>("Btn_Quit", root, 0f, -1f);
		// bgMode, bgSetting and bgShop are root objects set apart from the origin buttons. Their
		// own buttons are their children.
		menu.bgMode = Obj("bgMode", null, 0f, -7f);
		menu.btnEasy = Add<tk2dButton>("Btn_De", menu.bgMode, -1f, -7f);
		menu.btnNormal = Add<tk2dButton>("Btn_Bt", menu.bgMode, 0f, -7f);
		menu.btnHard = Add<tk2dButton>("Btn_Kho", menu.bgMode, 1f, -7f);
		menu.bgSetting = Obj("bgSetting", null, 0f, 7f);
		menu.btnOkSetting = Add<tk2dButton>("Btn_Ok_Setting", menu.bgSetting, 0f, 6f);
		menu.sliderMusic = Add<Slider>("Slider_Music", menu.bgSetting, 0f, 7.5f);
		menu.sliderSound = Add<Slider>("Slider_Effect", menu.bgSetting, 0f, 7f);
		menu.bgShop = Obj("bgShop", null, -5f, 0f);
		menu.btnOkShop = Add<tk2dButton>("Btn_Ok_Shop", menu.bgShop, -5f, -1.5f);
		Shop shop = Add<Shop>("Shop", menu.bgShop, -5f, 0f);
		shop.gameObject.AddComponent<AudioSource>();
		// The buy buttons step down 0.4 apart: i = 1 gives y 0.6, and i = 5 gives -1.0.
		tk2dButton[] buy = Enumerable.Range(1, 5).Select(i => Add<tk2dButton>("Btn_Buy" + i, shop.gameObject, -5f, 1f - i * 0.4f)).ToArray();
		shop.btnBuy1 = buy[0];
		shop.btnBuy2 = buy[1];
		shop.btnBuy3 = buy[2];
		shop.btnBuy4 = buy[3];
		shop.btnBuy5 = buy[4];
		// Here i starts at 0, so txtMoney sits at y 1.2 and txtBom at 1.2 - 6 * 0.3 = -0.6. The
		// array order must match the field assignments below.
		tk2dTextMesh[] texts = new[] { "txtMoney", "txtLevel1", "txtCost1", "txtDanLua", "txtTenLua", "txtKhien", "txtBom" }
			.Select((n, i) => Add<tk2dTextMesh>(n, shop.gameObject, -4f, 1.2f - i * 0.3f)).ToArray();
		shop.txtMoney = texts[0];
		shop.txtLevel1 = texts[1];
		shop.txtCost1 = texts[2];
		shop.txtDanLua = texts[3];
		shop.txtTenLua = texts[4];
		shop.txtKhien = texts[5];
		shop.txtBom = texts[6];
		menu.logo = Obj("logo", null, 0f, 2f);
		// The music object is a prefab, so it stays inactive until it is cloned.
		menu.music = Obj("music", prefabs, 0f, 0f, 1f, 1f, "bg_music_menu");
		menu.music.AddComponent<AudioSource>();
	}

	static void BuildGamePlay()
	{
		GameObject cam = Camera();
		GameObject prefabs = Prefabs();
		// One bang prefab is handed to both bullets, the player, every car and the zombie.
		GameObject bang = Obj("bang", prefabs, 0f, 0f);
		Dan1 bullet = Solid("dan1", prefabs, 0f, 0f, 0.1f, 0.2f, "dan1").AddComponent<Dan1>();
		// Both bullet kinds use Dan1. They differ only in name and tag.
		Dan1 fire = Solid("dan_lua", prefabs, 0f, 0f, 0.1f, 0.2f, "danlua").AddComponent<Dan1>();
		bullet.bang1 = fire.bang1 = bang;
		// Turned so that the bullet's local right points up the road.
		bullet.transform.rotation = fire.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
		GameObject missile = Solid("ten_lua", prefabs, 0f, 0f, 0.2f, 0.4f, "tenlua");
		GameObject dieEff = Obj("die_eff", prefabs, 0f, 0f);
		// Instantiate clones children too, so each clone of die_eff carries all six pieces.
		for (int i = 0; i < 6; i++) {
			Obj("piece" + i, dieEff, 0f, 0f, 0.2f, 0.2f);
		}
		GameObject[] pieces = Enumerable.Range(1, 4).Select(i => Obj("break" + i, prefabs, 0f, 0f, 0.2f, 0.2f)).ToArray();
		GameObject rangeBoom = Solid("rangeBoom", prefabs, 0f, 0f, 2.5f, 1.5f, "range_tenlua");
		GameObject eff = Obj("Eff", prefabs, 0f, 0f);
		// Each item's tag is its name. The order matters: the coin must be at index 5, the one
		// given a Coin below.
		GameObject[] items = new[] { "item_bom", "item_danlua", "item_khien", "item_mau", "item_tenlua", "coin" }
			.Select(n => Solid(n, prefabs, 0f, 0f, 0.3f, 0.3f, n)).ToArray();
		items[5].AddComponent<Coin>().Eff = eff;
		// When the scene wakes, LoadItem's Awake copies this array into the static listOfItem.
		Obj("LoadItem", null, 0f, 0f).AddComponent<LoadItem>().items = items;

		GameObject player = Solid("player", null, 0f, -2f, 0.5f, 0.5f, "player");
		// Obj always sets z to 0, so the position is set again to give the player z 1. Box
		// contacts ignore z.
		player.transform.position = new Vector3(0f, -2f, 1f);
		player.AddComponent<AudioSource>();
		Character c = player.AddComponent<Character>();
		Add<SpriteRenderer>("sprite", player, 0f, -2f);
		c.ten_lua1 = Obj("ten_lua1", player, -0.2f, -1.7f);
		c.ten_lua2 = Obj("ten_lua2", player, 0.2f, -1.7f);
		c.dan1 = bullet.gameObject;
		c.dan_lua = fire.gameObject;
		c.ten_lua = missile;
		c.bang = bang;
		c.die_eff = dieEff;
		c.health_bar = Obj("health_bar", null, -1.5f, 3.5f);
		c.bgOver = Obj("bgOver", null, 0f, 0f);
		c.btnHome = Add<tk2dButton>("BtnHome", c.bgOver, -0.5f, -1f);
		c.btnReplay = Add<tk2dButton>("BtnReplay", c.bgOver, 0.5f, -1f);
		c.txtScore = Add<tk2dTextMesh>("txtScore", c.bgOver, 0f, 0.5f);
		c.txtBestScore = Add<tk2dTextMesh>("txtBestScore", c.bgOver, 0f, 0f);
		// bgOver's buttons and texts are created first and then hidden together. While inactive in
		// the hierarchy they get no frames and can't be clicked.
		c.bgOver.SetActive(false);
		c.bgChonDan = Obj("bgChonDan", null, 0f, -3.5f);
		c.musicBg = Obj("musicBg", null, 0f, 0f);
		c.musicBg.AddComponent<AudioSource>();

		GameObject road = Obj("road", null, 0f, 0f, 1f, 1f, "road1");
		// Road.Start copies this into the static Road.speed on the first frame. GamePlay's score
		// is the whole distance travelled, so at 0.5 units per second it reaches 1 after 2 s,
		// which is 120 frames.
		road.AddComponent<Road>().startSpeed = 0.5f;
		// The coins are children of the road, so they move down with it.
		foreach (float y in new[] { 0f, 0.5f }) {
			Solid("coin", road, 0f, y, 0.3f, 0.3f, "coin").AddComponent<Coin>().Eff = eff;
		}
		// The tnt is also driven by a Car component. Only its tag sets it apart from the cars.
		foreach (var (name, tag, x, y) in new[] { ("car", "car", 0f, 2.5f), ("tnt", "tnt", 1.2f, 4.5f), ("car", "car", 0.4f, 4.5f), ("car", "car", 1f, 9f) }) {
			Car car = Enemy<Car>(name, road, x, y, tag);
			car.health = 30f;
			car.bang = bang;
			car.rangeBoom = rangeBoom;
		}
		Zombie zombie = Enemy<Zombie>("zombie", road, -1f, 6f, "zombie");
		zombie.health = 20f;
		zombie.speed_up_down = 0.3f;
		zombie.speed_left_right = 0.1f;
		zombie.bang = bang;
		zombie.coin = items[5];
		WoodBox box = Enemy<WoodBox>("woodbox", road, -1.2f, 8f, "woodbox");
		box.health = 20f;
		box.break1 = pieces[0];
		box.break2 = pieces[1];
		box.break3 = pieces[2];
		box.break4 = pieces[3];

		// Range's box spans x -2 to 2 and y -1 to 2. The first car, 0.8 tall at y 2.5, starts
		// outside it. It enters once the road has moved more than 0.1, which takes just over 0.2 s
		// at speed 0.5.
		Solid("Range", null, 0f, 0.5f, 4f, 3f, "Untagged").AddComponent<Range>();
		// GamePlay's Start zeroes the static score, which would otherwise carry over from an
		// earlier game.
		Obj("GamePlay", null, 0f, 0f).AddComponent<GamePlay>();
	}

	// An enemy with its sprite, collider, and health bar over its bar's background.
	static T Enemy<T>(string name, GameObject road, float x, float y, string tag) where T : Component, new()
	{
		GameObject g = Solid(name, road, x, y, 0.5f, 0.8f, tag);
		g.AddComponent<SpriteRenderer>();
		// The bar background is a child placed 0.5 above the enemy's centre, so it follows the
		// enemy. The bar starts at the same point.
		GameObject background = Obj("bg_health", g, x, y + 0.5f);
		GameObject bar = Obj("health_bar", background, x, y + 0.5f);
		T enemy = g.AddComponent<T>();
		// T must declare public fields named bg_health and health_bar. Otherwise GetField returns
		// null and SetValue throws, which stops the scene build.
		typeof(T).GetField("bg_health").SetValue(enemy, background);
		typeof(T).GetField("health_bar").SetValue(enemy, bar);
		return enemy;
	}
}
