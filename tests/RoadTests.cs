/*
 * Plays the GamePlay scene to check what the road carries. It covers scrolling and scoring, the
 * range list of enemies, health scaled by mode, deaths with their drops and bangs, the tnt blast
 * that spreads to neighbours, the zombie's walk and the breaking crate. Hits are made with
 * Road1.Hit, and each is checked after a 0.05 s wait. Drops are counted with Road1.Drops.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests
{
	/// <summary>
	/// This is the bar inside the enemy's first child, whose x scale shows the health left. That
	/// child stays hidden until the first hit.
	/// </summary>
	static Transform HealthBar(GameObject enemy)
	{
		return enemy.transform.GetChild(0).GetChild(0);
	}

	[Fact]
	public void RoadCarriesEverythingDownRangeListsEnemiesAndScoreCountsTheDistance()
	{
		Play.Start("GamePlay");
		Play.Do("wait 4");
		// After 4 s the road has brought the woodbox to y 6 and the score is 2. The car is in the
		// range list but the woodbox is not.
		Assert.Equal(6f, Play.At("woodbox").y, 1);
		Assert.Equal(2, GamePlay.score);
		Assert.Contains(GameObject.Find("car"), Range.listOfEnemy);
		Assert.DoesNotContain(GameObject.Find("woodbox"), Range.listOfEnemy);
		Assert.Equal(new[] { "item_bom", "item_danlua", "item_khien", "item_mau", "item_tenlua", "coin" }, LoadItem.listOfItem.Select(i => i.name));
	}

	[Theory]
	[InlineData(1, "dan1", 2f / 3, 1f)]
	[InlineData(2, "dan_lua", 5f / 6, 170f / 255)]
	[InlineData(3, "dan1", 8f / 9, 1f)]
	public void CarHealthScalesWithModeAndEachBulletTakesTen(int mode, string bullet, float bar, float green)
	{
		Play.Start("GamePlay", ("mode", mode));
		GameObject car = GameObject.Find("car");
		Assert.False(car.transform.GetChild(0).gameObject.activeSelf);
		Road1.Hit(car, bullet);
		Play.Do("wait 0.05");
		Assert.True(car.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(bar, HealthBar(car).localScale.x, 3);
		Assert.Equal(green, car.GetComponent<SpriteRenderer>().color.g, 3);
		Assert.DoesNotContain(Host.Objects, o => o.name.StartsWith(bullet + "(Clone)"));
	}

	[Theory]
	[InlineData("dan1", "dan1", "dan1")]
	[InlineData("ten_lua")]
	[InlineData("ten_lua", "dan1", "dan1", "dan1")]
	[InlineData("khien")]
	[InlineData("maybay")]
	public void CarDiesOnceWithAtMostOneDropAndLeavesRange(params string[] hits)
	{
		Play.Start("GamePlay");
		Play.Do("wait 0.5");
		GameObject car = GameObject.Find("car");
		Assert.Contains(car, Range.listOfEnemy);
		Road1.Hit(car, hits);
		Play.Do("wait 0.05");
		Assert.False(car);
		Assert.DoesNotContain(car, Range.listOfEnemy);
		Assert.Equal(1, Road1.Drops());
		Assert.Equal(hits.Any(h => h != "ten_lua"), GameObject.Find("bang(Clone)") != null);
	}

	[Fact]
	public void TntCarBlastMakesEachCarItReachesDieThreeTenthsLater()
	{
		Play.Start("GamePlay");
		GameObject tnt = GameObject.Find("tnt");
		GameObject neighbour = Host.Objects.Single(o => o.name == "car" && Math.Abs(o.transform.position.x - 0.4f) < 0.01f);
		Road1.Hit(tnt, "dan1", "dan1", "dan1");
		Play.Do("wait 0.05");
		Assert.False(tnt);
		// The blast's clone carries the range_tenlua tag.
		Assert.Equal("range_tenlua", GameObject.Find("rangeBoom(Clone)").tag);
		// The car at x 0.4 is still alive 0.25 s after the blast and gone by 0.45 s. This leaves
		// two cars and two drops, one each from the tnt and the car.
		Play.Do("wait 0.2");
		Assert.True(neighbour);
		Play.Do("wait 0.2");
		Assert.False(neighbour);
		Assert.Equal(2, Play.Tagged("car").Length);
		Assert.Equal(2, Road1.Drops());
	}

	[Fact]
	public void ZombieWalksByItsTwoSpeedsTakesHitsAndDiesWithExplosion()
	{
		Play.Start("GamePlay");
		GameObject zombie = GameObject.Find("zombie");
		Vector3 start = zombie.transform.position - Play.At("road");
		// In one second the zombie walks 0.1 across and -0.3 down relative to the road.
		Play.Do("wait 1");
		Vector3 walked = zombie.transform.position - Play.At("road") - start;
		Assert.Equal(0.1f, walked.x, 2);
		Assert.Equal(-0.3f, walked.y, 2);
		Road1.Hit(zombie, "dan1");
		Play.Do("wait 0.05");
		// One dan1 leaves half the bar, so two hits kill the zombie. Its drop is random, either 0
		// or 1.
		Assert.Equal(0.5f, HealthBar(zombie).localScale.x, 3);
		Road1.Hit(zombie, "dan1");
		Play.Do("wait 0.05");
		Assert.False(zombie);
		Assert.NotNull(GameObject.Find("bang(Clone)"));
		Assert.InRange(Road1.Drops(), 0, 1);
	}

	[Fact]
	public void CrateSurvivesAtZeroThenBreaksIntoSixPiecesThatVanishAndDrops()
	{
		Play.Start("GamePlay");
		GameObject box = GameObject.Find("woodbox");
		// Two hits bring the bar to 0 but the crate survives. The third breaks it into six pieces,
		// which are gone within a second.
		Road1.Hit(box, "dan1", "dan1");
		Play.Do("wait 0.05");
		Assert.True(box);
		Assert.Equal(0f, HealthBar(box).localScale.x);
		Road1.Hit(box, "dan1");
		Play.Do("wait 0.05");
		Assert.False(box);
		Assert.Equal(6, Host.Objects.Count(o => o.name.StartsWith("break") && o.activeInHierarchy));
		Assert.Equal(1, Road1.Drops());
		Play.Do("wait 1");
		Assert.DoesNotContain(Host.Objects, o => o.name.StartsWith("break") && o.activeInHierarchy);
	}
}
