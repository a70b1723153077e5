/*
 * Opens the Menu scene to check the shop. It checks the defaults seeded for missing saved values,
 * a gun upgrade whose price rises after each purchase up to a maximum level, and stock bought at
 * fixed prices. Every purchase needs enough coins, and the money text follows the saved coin.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void DefaultsAreSeededAndShownKeepingSavedProgress()
	{
		// Only coin is saved. The other texts show seeded defaults, and bestscore is seeded to 0.
		Play.Start("Menu", ("coin", 12));
		Assert.Equal("12", Play.Text("txtMoney"));
		Assert.Equal("Lv.2", Play.Text("txtLevel1"));
		Assert.Equal("1000", Play.Text("txtCost1"));
		Assert.Equal("1000", Play.Text("txtDanLua"));
		Assert.Equal("50", Play.Text("txtTenLua"));
		Assert.Equal("2", Play.Text("txtKhien"));
		Assert.Equal("2", Play.Text("txtBom"));
		Assert.Equal(0, Play.Pref("bestscore"));
	}

	[Fact]
	public void GunUpgradeCostsMoreEachTimeAndIsRefusedWhenCoinsAreShort()
	{
		Play.Start("Menu", ("coin", 4500));
		// Two of the three upgrades succeed. They spend 4000, so at 1000 and then 3000. The third,
		// at 5000, is refused with 500 left.
		Play.Do("click Btn_Buy1", "click Btn_Buy1", "click Btn_Buy1", "wait 0.1");
		Assert.Equal(4, Play.Pref("dan1"));
		Assert.Equal(500, Play.Pref("coin"));
		Assert.Equal(5000, Play.Pref("cost1"));
		Assert.Equal("Lv.4", Play.Text("txtLevel1"));
		Assert.Equal("5000", Play.Text("txtCost1"));
	}

	[Fact]
	public void GunAtMaxShowsMaxAndIsRefused()
	{
		// At level 6 the gun shows Max and its cost text is "000". A purchase is refused even with
		// plenty of coins.
		Play.Start("Menu", ("coin", 99999), ("dan1", 6), ("cost1", 9000));
		Play.Do("click Btn_Buy1", "wait 0.1");
		Assert.Equal(6, Play.Pref("dan1"));
		Assert.Equal(99999, Play.Pref("coin"));
		Assert.Equal("Max", Play.Text("txtLevel1"));
		Assert.Equal("000", Play.Text("txtCost1"));
	}

	[Fact]
	public void StockIsBoughtAtFixedPricesAndRefusedWhenCoinsAreShort()
	{
		Play.Start("Menu", ("coin", 1300));
		// The four different buys cost 1200 in all. The second Btn_Buy4 is refused because the 100
		// left is not enough.
		Play.Do("click Btn_Buy2", "click Btn_Buy3", "click Btn_Buy4", "click Btn_Buy5", "click Btn_Buy4", "wait 0.1");
		Assert.Equal(2000, Play.Pref("danlua"));
		Assert.Equal(100, Play.Pref("tenlua"));
		Assert.Equal(3, Play.Pref("khien"));
		Assert.Equal(3, Play.Pref("bom"));
		Assert.Equal(100, Play.Pref("coin"));
		Assert.Equal("100", Play.Text("txtMoney"));
	}
}
