/*
 * Plays the GamePlay scene to check the ship: steering and tilt under a held pointer, and firing
 * by weapon and upgrade level. It also checks pickups, damage from enemies placed on the ship, and
 * the game-over screen with its two buttons. Saved values given to Play.Start set upgrade level,
 * stock and best score. Character.health, Character.LoaiDan, GamePlay.score and Road.speed are
 * static and are read or set directly. Road1.OntoShip and Road1.Hit only place objects, and the
 * touch happens on the next frame. That is why a short wait follows each of them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void HoldingThePointerSteersTiltsAndStaysOnTheRoad()
	{
		Play.Start("GamePlay");
		Transform ship = Road1.Ship.transform;
		// A pointer held to the right moves the ship between 0.5 and 1.2 in 0.3 s and tilts its
		// first child to -10. One second later x stops at 1.7 and y stays -2.
		Play.Do("hold 5 -2", "wait 0.3");
		Assert.InRange(ship.position.x, 0.5f, 1.2f);
		Assert.Equal(-10f, ship.GetChild(0).rotation.eulerAngles.z);
		Play.Do("wait 1");
		Assert.Equal(1.7f, ship.position.x, 3);
		Assert.Equal(-2f, ship.position.y);
		Play.Do("hold -5 -2", "wait 0.1");
		Assert.Equal(10f, ship.GetChild(0).rotation.eulerAngles.z);
		// Releasing the pointer returns the tilt to 0.
		Play.Do("release", "wait 0.1");
		Assert.Equal(0f, ship.GetChild(0).rotation.eulerAngles.z);
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(6, 5)]
	[InlineData(1, 0)]
	public void GunFiresBulletsByUpgradeLevelEveryFifthOfASecondFromFourSeconds(int level, int bullets)
	{
		Play.Start("GamePlay", ("dan1", level));
		// Nothing is fired before 3.95 s. The first volley has appeared by 4.05 s, and a second
		// volley 0.2 s later doubles the count.
		Play.Do("hold -5 -2", "wait 3.95");
		Assert.Empty(Play.Tagged("dan1"));
		Play.Do("wait 0.1");
		Assert.Equal(bullets, Play.Tagged("dan1").Length);
		Play.Do("wait 0.2");
		Assert.Equal(2 * bullets, Play.Tagged("dan1").Length);
	}

	[Fact]
	public void BulletFliesUpWithTheCameraAndBurstsUnderTheRoadAfterSevenTenths()
	{
		Play.Start("GamePlay", ("dan1", 2));
		Play.Do("hold -5 -2", "wait 4.02");
		GameObject bullet = Play.Tagged("dan1").Single();
		// The bullet is parented to the camera, so it rises 1.5 in 0.5 s, checked to one decimal.
		// By 0.7 s it has been destroyed, and a bang clone appears under the road.
		Assert.Same(GameObject.Find("MainCamera").transform, bullet.transform.parent);
		float y = bullet.transform.position.y;
		Play.Do("wait 0.5");
		Assert.Equal(y + 1.5f, bullet.transform.position.y, 1);
		Play.Do("wait 0.2");
		Assert.False(bullet);
		Assert.Contains(Host.Objects, o => o.name == "bang(Clone)" && o.transform.parent == GameObject.Find("road").transform);
	}

	[Theory]
	[InlineData(3, 3)]
	[InlineData(0, 0)]
	public void FireBulletsSpendStockAndFallBackToTheGunAtZero(int stock, int shots)
	{
		Play.Start("GamePlay", ("danlua", stock), ("dan1", 2));
		Play.Do("weapon 2", "hold -5 -2", "wait 4.1");
		Assert.Equal(0, Play.Pref("danlua"));
		Assert.Equal(shots, Play.Tagged("danlua").Length);
		Assert.Equal(1, Character.LoaiDan);
	}

	[Fact]
	public void MissilesFireInPairsWhileAnEnemyIsInRangeSpreadAndSpendTwo()
	{
		Play.Start("GamePlay", ("tenlua", 4));
		// No pointer is held. Missiles fire only because the car is in range: one pair by 4.05 s
		// leaves 2 in stock.
		Play.Do("weapon 3", "wait 4.05");
		Assert.Contains(GameObject.Find("car"), Range.listOfEnemy);
		GameObject[] missiles = Play.Tagged("tenlua");
		Assert.Equal(2, missiles.Length);
		Assert.Equal(2, Play.Pref("tenlua"));
		Play.Do("wait 0.5");
		// Within 0.5 s the pair spreads to x -0.5 and 0.5.
		Assert.Equal(-0.5f, missiles[0].transform.position.x, 2);
		Assert.Equal(0.5f, missiles[1].transform.position.x, 2);
		Play.Do("wait 0.5");
		// A second pair 0.5 s later spends the last two, and the weapon falls back to 1.
		Assert.Equal(4, Play.Tagged("tenlua").Length);
		Assert.Equal(0, Play.Pref("tenlua"));
		Assert.Equal(1, Character.LoaiDan);
	}

	[Theory]
	[InlineData(4, 3)]
	[InlineData(0, 1)]
	public void NoMissilesWithoutAnEnemyInRange(int stock, int weapon)
	{
		Play.Start("GamePlay", ("tenlua", stock));
		// With the road inactive, no enemy is in range, so nothing is fired and the stock is
		// untouched. A stock of 0 still switches the weapon back to 1, while a stock of 4 keeps
		// weapon 3.
		GameObject.Find("road").SetActive(false);
		Play.Do("weapon 3", "wait 4.5");
		Assert.Empty(Play.Tagged("tenlua"));
		Assert.Equal(stock, Play.Pref("tenlua"));
		Assert.Equal(weapon, Character.LoaiDan);
	}

	[Fact]
	public void PickupsAddStockOrHealAndCoinsAddToSavedCoins()
	{
		Play.Start("GamePlay", ("bom", 1), ("danlua", 5), ("khien", 0), ("tenlua", 2), ("coin", 7));
		Character.health = 30f;
		Transform ship = Road1.Ship.transform;
		// One clone of each pickup is placed on the ship. The expected changes are bom +1, danlua
		// +100, khien +1 and tenlua +10. Health rises from 30 to 100 and coin rises by 1.
		foreach (GameObject item in LoadItem.listOfItem) {
			Object.Instantiate(item, ship.position, ship.rotation);
		}
		Play.Do("wait 0.1");
		Assert.Equal(2, Play.Pref("bom"));
		Assert.Equal(105, Play.Pref("danlua"));
		Assert.Equal(1, Play.Pref("khien"));
		Assert.Equal(12, Play.Pref("tenlua"));
		Assert.Equal(100f, Character.health);
		Assert.Equal(8, Play.Pref("coin"));
		// Each picked clone is destroyed, and only an Eff clone is left.
		Assert.DoesNotContain(Host.Objects, o => o.name.EndsWith("(Clone)") && o.name != "Eff(Clone)");
		Assert.NotNull(GameObject.Find("Eff(Clone)"));
	}

	[Theory]
	[InlineData("car", 10f)]
	[InlineData("zombie", 60f)]
	[InlineData("woodbox", 80f)]
	public void HitAboveTheThresholdCostsItsDamageAndFlashesTheShip(string enemy, float left)
	{
		Play.Start("GamePlay");
		GameObject ship = Road1.Ship;
		GameObject hit = Road1.OntoShip(enemy);
		Play.Do("wait 0.1");
		Assert.False(hit);
		Assert.Equal(left, Character.health);
		Assert.False(ship.GetComponent<BoxCollider2D>().enabled);
		Assert.True(ship.transform.localScale.x > 0.6f);
		Play.Do("wait 2.5");
		// After 2.5 s the collider is back, the sprite's alpha is 1 and the road keeps speed 0.5.
		Assert.True(ship.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1f, Road1.Ship.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.5f, Road.speed);
	}

	[Theory]
	[InlineData("car", 90f)]
	[InlineData("zombie", 40f)]
	[InlineData("woodbox", 20f)]
	[InlineData("tnt", 100f)]
	public void HitAtTheThresholdOrByTntKills(string enemy, float health)
	{
		Play.Start("GamePlay");
		Character.health = health;
		Road1.OntoShip(enemy);
		Play.Do("wait 0.1");
		Assert.Equal(0f, Character.health);
		Assert.Equal(0f, Road.speed);
	}

	[Theory]
	[InlineData(0, "1")]
	[InlineData(999, "999")]
	public void DeathExplodesHidesTheShipAndShowsGameOverWithScoreAndBestAfterTwoSeconds(int best, string shown)
	{
		Play.Start("GamePlay", ("bestscore", best));
		// Dying after 2.1 s scores 1. A best of 0 is raised to 1, while 999 is kept.
		Play.Do("wait 2.1");
		GameObject ship = Road1.Ship;
		Road1.OntoShip("tnt");
		Play.Do("wait 0.5");
		Assert.Equal(0f, Road.speed);
		Assert.False(ship.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(ship.GetComponent<BoxCollider2D>().enabled);
		Assert.False(GameObject.Find("bgChonDan"));
		Assert.Equal(0f, GameObject.Find("musicBg").GetComponent<AudioSource>().volume);
		Assert.Equal(6, GameObject.Find("die_eff(Clone)").transform.childCount);
		// At 0.5 s after death the game-over panel is not yet shown. By 2.4 s the score texts are
		// filled.
		Assert.Null(GameObject.Find("bgOver"));
		Play.Do("wait 1.9");
		Assert.Equal(1, GamePlay.score);
		Assert.Equal("1", Play.Text("txtScore"));
		Assert.Equal(shown, Play.Text("txtBestScore"));
		Assert.Equal(int.Parse(shown), Play.Pref("bestscore"));
		// The six children of die_eff fly outward, and the first is past x 6.
		Assert.True(GameObject.Find("die_eff(Clone)").transform.GetChild(0).position.x > 6f);
	}

	[Theory]
	[InlineData("BtnHome", "Menu")]
	[InlineData("BtnReplay", "GamePlay")]
	public void GameOverButtonsGoHomeOrReplayAFreshGame(string button, string scene)
	{
		Play.Start("GamePlay");
		// Weapon 3 changes LoaiDan, so a replay that reset nothing would fail the check on
		// LoaiDan.
		Play.Do("weapon 3", "wait 3");
		Road1.OntoShip("tnt");
		// As in the menu, the scene changes between 0.9 and 1.1 s after the click.
		Play.Do("wait 2.5", "click " + button, "wait 0.9");
		Assert.Equal("GamePlay", Host.scene);
		Play.Do("wait 0.2");
		Assert.Equal(scene, Host.scene);
		if (scene == "GamePlay") {
			// These are statics, so a replay must reset them itself.
			Assert.Equal(100f, Character.health);
			Assert.Equal(1, Character.LoaiDan);
			Assert.Equal(0, GamePlay.score);
			Assert.Equal(0.5f, Road.speed);
		}
	}
}
