/*
 * Checks LootCrateManager's points, drops, purchases and expiry by relaunching it on fresh
 * PlayerPrefs for each scenario, and checks how MaterialFader steps. Launch turns crates on and
 * lists the store's crate after the relaunch, so a test switches either off only for its own
 * steps.
 */
using UnityEngine;
using System;
using System.Threading;
using Xunit;

public class LootCrateTests
{
	/// <summary>
	/// Launches the game on fresh saved data, with a crate expiring at crateTime saved if given.
	/// </summary>
	private static void Launch(DateTime? crateTime = null)
	{
		PlayerPrefs.DeleteAll();
		if(crateTime.HasValue)
		{
			PlayerPrefs.SetString(LootCrateManager.lootCrateTimeKey, crateTime.Value.ToString());
		}
		// The static constructor is the launch; the runtime runs it only once, so it is called anew.
		unsafe
		{
			((delegate*<void>)typeof(LootCrateManager).TypeInitializer.MethodHandle.GetFunctionPointer())();
		}
		LootCrateManager.lootCrateEnabled = true;
		SZ3IAP.lootCrate.available = true;
	}

	[Fact]
	public void CrateDropsAtTenPointsThenTheNextWaitsADay()
	{
		Launch();
		LootCrateManager.lootCrateEnabled = false;
		// While crates are off, the points given are not kept.
		Assert.Null(LootCrateManager.DropCrate(20));
		Assert.Equal(0, LootCrateManager.cratePoints);

		LootCrateManager.lootCrateEnabled = true;
		Assert.Null(LootCrateManager.DropLevelWinCrate());
		Assert.Null(LootCrateManager.DropChallengeWinCrate());
		Assert.Null(LootCrateManager.DropLevelLoseCrate());
		Assert.Equal(5, PlayerPrefs.GetInt(LootCrateManager.cratePointsKey));
		SZ3IAP.lootCrate.available = false;
		Assert.Null(LootCrateManager.DropCrate(5));

		SZ3IAP.lootCrate.available = true;
		// DropCrate(0) adds no points, yet a crate drops from the points given before; the crate
		// has about an hour left, and the points reset to 0.
		LootCrate crate = LootCrateManager.DropCrate(0);
		Assert.Same(SZ3IAP.lootCrate, crate.item);
		Assert.InRange(crate.timeRemaining.TotalSeconds, 3590, 3600);
		Assert.Equal(0, LootCrateManager.cratePoints);

		SZ3IAP.lootCrate.onPurchased();
		Assert.Null(LootCrateManager.DropCrate(10));
		// After a purchase, even 10 points drop nothing until the next crate time, over 23 hours
		// away.
		Assert.True(LootCrateManager.nextCrateTime > DateTime.UtcNow.AddHours(23));
	}

	[Fact]
	public void SavedCrateIsRestoredCollectedByPurchaseAndExpires()
	{
		Launch(DateTime.UtcNow.AddHours(1));
		Assert.False(LootCrateManager.currentCrate.expired);
		SZ3IAP.lootCrate.onPurchased();
		Assert.Null(LootCrateManager.currentCrate);
		// A purchase clears the crate and saves a crate time already past.
		Assert.True(DateTime.Parse(PlayerPrefs.GetString(LootCrateManager.lootCrateTimeKey)) < DateTime.UtcNow);

		Launch(DateTime.UtcNow.AddSeconds(2));
		LootCrate crate = LootCrateManager.currentCrate;
		// Sleeping past the 2 seconds saved makes the crate expired, and currentCrate then reads
		// null.
		Thread.Sleep(2000);
		Assert.True(crate.expired);
		Assert.True(crate.timeRemaining < TimeSpan.Zero);
		Assert.Null(LootCrateManager.currentCrate);
	}

	[Fact]
	public void MaterialFaderSetsEveryMaterialAndFadesClamped()
	{
		Material[] materials = { new Material(), new Material() };
		MaterialFader fader = new MaterialFader(materials, "_Alpha", 2f);
		fader.SetValue(1f);
		Assert.Equal(1f, materials[1].GetFloat("_Alpha"));
		Time.deltaTime = 0.5f;
		fader.Update();
		// Time.deltaTime is set before each Update: 0.5 s takes the value from 1 to 0.75, and 5 s
		// would pass 0, so the value stops at 0.
		Assert.Equal(0.75f, materials[0].GetFloat("_Alpha"));
		Time.deltaTime = 5f;
		fader.Update();
		Assert.Equal(0f, materials[1].GetFloat("_Alpha"));
		fader.SetValue(3f);
		Time.deltaTime = 0f;
		fader.Update();
		// A value of 3 shows as 1 after an Update, so the value is held within 0 to 1.
		Assert.Equal(1f, materials[0].GetFloat("_Alpha"));
	}
}
