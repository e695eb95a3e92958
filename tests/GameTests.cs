using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played through the host's scenes as a player would.
/// </summary>
public class GameTests : IDisposable {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets a fresh empty file, which
	/// PlayerPrefs reads as no saved values.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();

	public GameTests () {
		// Application.systemLanguage reads LC_ALL first, so this makes the game's texts English,
		// as the asserted strings expect.
		Environment.SetEnvironmentVariable ("LC_ALL", "en_US.UTF-8");
		// A path different from the last loaded one makes PlayerPrefs reload, so values from an
		// earlier test do not carry over.
		PlayerPrefs.path = prefs;
		// Must be set before the first Load, since Engine.LoadLevel calls it to create the scene's
		// objects.
		Engine.sceneBuilder = Scenes.Build;
		Load ("menu");
	}

	public void Dispose () => File.Delete (prefs);

	static void Do (params string[] commands) {
		// Any command whose reply contains "no such" fails the test at once, before later commands
		// run.
		foreach (string command in commands) {
			Assert.DoesNotContain ("no such", Commands.Run (command));
		}
	}

	static void Load (string scene) {
		Engine.LoadLevel (scene);
		// Half a second of simulated time is 25 frames of 0.02 s: the first frame sends Start to
		// the new behaviours and the rest let their timed steps come due.
		Engine.Run (0.5f);
	}

	/// <summary>A saved game of map1, as an earlier session left it.</summary>
	static void Saved (params (string key, int value)[] saves) {
		foreach (var (key, value) in saves) {
			// Keys get the map suffix, so ("coin", 200) is stored as coinmap1; SetInt writes the
			// file at once, and the following Load reads it as a saved session.
			PlayerPrefs.SetInt (key + "map1", value);
		}
		Load ("map1");
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so these readers throw on a hidden one, and Shown
	/// is the check for that; a renderer without a sprite reads as null.
	/// </summary>
	static string SpriteOf (string name) => GameObject.Find (name).GetComponent<SpriteRenderer> ().sprite?.name;

	static string TextOf (string name) => GameObject.Find (name).GetComponent<Text> ().text;

	static string PictureOf (string name) => GameObject.Find (name).GetComponent<Image> ().sprite.name;

	static bool Shown (string name) => GameObject.Find (name) != null;

	static Vector3 CameraAt => Camera.main.transform.position;

	[Fact]
	public void PlayShowsTheMapsAndBackReturns () {
		Do ("call Menu ClickPlay");
		Assert.True (Shown ("MapPanel") && !Shown ("MainButtons"));
		Do ("call Menu ClickBack");
		Assert.True (!Shown ("MapPanel") && Shown ("MainButtons"));
	}

	[Fact]
	public void TheMenuShowsSavedLevelsAndNewGameWipesThem () {
		PlayerPrefs.SetInt ("SaveLVmap2", 4);
		Load ("menu");
		Do ("call Menu ClickPlay");
		// Map1 has no saved level and shows an empty text; map2's comes from SaveLVmap2.
		Assert.Equal (("", "4"), (TextOf ("Map1Level"), TextOf ("Map2Level")));
		Do ("call Menu ClickNewGame");
		Assert.Equal ("", TextOf ("Map2Level"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SaveLVmap2"));
	}

	[Fact]
	public void ChoosingAMapLoadsItsScene () {
		Do ("call Menu ClickPlay", "call Menu ClickMap 1", "wait 0.5");
		// The map index counts from zero: index 1 loads map2.
		Assert.Equal ("map2", ManagerGame.Instance.namemap);
		Assert.True (Shown ("MainHouse") && !Shown ("Menu"));
	}

	[Fact]
	public void AChosenCropIsPaidPlantedAndRipens () {
		PlayerPrefs.SetInt ("coinmap1", 15);
		Do ("call Menu ClickPlay", "call Menu ClickMap 0", "wait 0.5", "tap Plot0");
		Assert.True (Shown ("CropDialog"));
		Do ("call SelectTree ChonCay 0");
		// Planting takes 10 of the 15 coins, leaving 5, and sets the seedling picture.
		Assert.Equal (("5", "wheat-seedling"), (TextOf ("Coins"), SpriteOf ("Crop0")));
		Do ("wait 11");
		// By 11 s the crop is growing and by 31 s it is ripe.
		Assert.Equal ("wheat-growing", SpriteOf ("Crop0"));
		Do ("wait 20");
		Assert.Equal ("wheat-ripe", SpriteOf ("Crop0"));
		Do ("tap Plot1", "call SelectTree ChonCay 0");
		// With 5 coins left a second wheat is refused and Crop1 keeps no sprite.
		Assert.Equal ("Not enough coins", TextOf ("Notice"));
		Assert.Equal (("5", null), (TextOf ("Coins"), SpriteOf ("Crop1")));
	}

	[Fact]
	public void AGrowingPlotShowsItsClockAndAHoldDoesNothing () {
		Load ("map1");
		Do ("tap Plot0", "call SelectTree ChonCay 0", "wait 5", "tap Plot0");
		// Five seconds into a 30-second crop the clock shows the 25 s left.
		Assert.Equal ("0:25", TextOf ("ClockTime"));
		// A press held half a second does not count as a tap on the plot.
		Do ("hold Plot1 0.5");
		Assert.False (Shown ("CropDialog"));
	}

	[Fact]
	public void HarvestingStoresTheCropAndReplantsWhileTurnsAreLeft () {
		Load ("map1");
		int now = ManagerGame.Instance.TimeNow;
		// Started 40 s ago, past the 30 s span, so the crop loads already ripe.
		Saved (("idgiaidoan0", 1), ("timestart0", now - 40), ("turn0", 2));
		Assert.Equal ("wheat-ripe", SpriteOf ("Crop0"));
		Assert.Equal (1, ManagerGame.Instance.TurnTree [0]);
		Do ("tap Plot0");
		Assert.Equal (1, ControllerShop.Instance.nbShop [0]);
		// The replant keeps its own start time when the game is opened again.
		Load ("map1");
		Assert.Equal ("wheat-seedling", SpriteOf ("Crop0"));
		Do ("wait 31", "tap Plot0");
		// With no turns left, the second harvest clears the plot back to bare soil, and the stock
		// saved for good 0 reaches 2.
		Assert.Equal (("soil", null), (SpriteOf ("Plot0"), SpriteOf ("Crop0")));
		Assert.Equal (2, PlayerPrefs.GetInt ("nbshop0map1"));
	}

	[Fact]
	public void ACropGoesOnWhileTheGameIsClosed () {
		Load ("map1");
		// Started 20 s before now, the crop loads growing, and 11 more seconds take it past 30 s
		// to ripe.
		Saved (("idgiaidoan0", 1), ("timestart0", ManagerGame.Instance.TimeNow - 20));
		Assert.Equal ("wheat-growing", SpriteOf ("Crop0"));
		Do ("wait 11");
		Assert.Equal ("wheat-ripe", SpriteOf ("Crop0"));
	}

	[Fact]
	public void LockedPlotsAndWarehousesShowTheLevelNeeded () {
		Load ("map1");
		Do ("tap Plot4", "wait 0.3");
		// Plot4 waits on the warehouse at level 2, and warehouse 1 on the main house at level 2.
		Assert.Equal (("Upgrade to level 2 to unlock", "warehouse-1"), (TextOf ("Requirement"), PictureOf ("RequiredBuilding")));
		Do ("call ShowYeuCau BtX", "tap Warehouse1", "wait 0.3");
		Assert.Equal (("Upgrade to level 2 to unlock", "main-house-1"), (TextOf ("Requirement"), PictureOf ("RequiredBuilding")));
	}

	[Fact]
	public void UpgradesPayOpenWhatTheyOpenAndStopAtTheHighestLevel () {
		Saved (("coin", 200));
		Do ("tap Warehouse0", "wait 0.3");
		// The first warehouse upgrade costs 30 coins and level 2.
		Assert.Equal (("Coin : 30", "Level required : 2"), (TextOf ("UpgradePrice"), TextOf ("UpgradeLevel")));
		Do ("call DaiLogNangCap BtNangCap");
		Assert.Equal (("Your level is too low", "warehouse-1"), (TextOf ("Notice"), SpriteOf ("Warehouse0")));
		Do ("call ConTrollerExpLv addExp 30", "call DaiLogNangCap BtNangCap");
		// After 30 experience the upgrade goes through: 200 - 30 = 170 coins, Plot4 opens and the
		// warehouse level saved under NhaKho1map1 becomes 2.
		Assert.Equal (("170", "plot-open"), (TextOf ("Coins"), SpriteOf ("Plot4")));
		Assert.Equal (2, PlayerPrefs.GetInt ("NhaKho1map1"));
		Do ("tap MainHouse", "wait 0.3", "call DaiLogNangCap BtNangCap", "tap CoopHouse", "wait 0.3", "call DaiLogNangCap BtNangCap");
		// The main house and coop house upgrades together take 90 more coins, 170 to 80, and open
		// Plot6.
		Assert.Equal (("plot-open", "80"), (SpriteOf ("Plot6"), TextOf ("Coins")));
		Do ("tap CoopSlot1");
		Assert.True (Shown ("CoopDialog"));
		Do ("call SelectCoop BtX", "tap Warehouse0", "wait 0.3", "call DaiLogNangCap BtNangCap", "tap Warehouse0", "wait 0.3");
		// The upgrade before brings the warehouse to level 3, so tapping it again reports the top.
		Assert.Equal ("Already at the highest level", TextOf ("Notice"));
		Do ("call Warehouse0 UpGradeGold");
		Assert.Equal (("warehouse-3", 3), (SpriteOf ("Warehouse0"), PlayerPrefs.GetInt ("NhaKho1map1")));
		Do ("tap CoopHouse", "wait 0.3", "call DaiLogNangCap BtNangCap");
		// The coop house upgrade is refused for coins and keeps its level-2 picture.
		Assert.Equal (("Not enough coins", "coop-manager-2"), (TextOf ("Notice"), SpriteOf ("CoopHouse")));
	}

	[Fact]
	public void ACoopIsBoughtOnAnOpenSlotAndStaysThere () {
		Load ("map1");
		Do ("tap CoopSlot0", "call SelectCoop SelectChuong 1", "call SelectCoop ClickChoose");
		Assert.Equal ("Your level is too low", TextOf ("Notice"));
		Do ("call ConTrollerExpLv addExp 30", "call CoinAddMinus minusCoin 50", "tap CoopSlot0", "call SelectCoop SelectChuong 1", "call SelectCoop ClickChoose");
		Assert.Equal ("Not enough coins", TextOf ("Notice"));
		Do ("tap CoopSlot0", "call SelectCoop SelectChuong 0", "call SelectCoop ClickChoose");
		// Coop 0 is bought, leaving 20 coins, and is placed at x = 10.
		Assert.Equal (("20", 10f), (TextOf ("Coins"), GameObject.Find ("Coop0").transform.position.x));
		Load ("map1");
		Assert.True (Shown ("Coop0") && !Shown ("CoopSlot0"));
		Do ("tap CoopSlot1");
		Assert.Equal ("Upgrade the coop manager house first", TextOf ("CoopSlotMessage1"));
		Do ("call SelectCoop clickkho");
		Assert.True (Shown ("StorageDialog"));
	}

	[Fact]
	public void AFactorySlotOpensOnEveryTapOnceTheLevelIsReached () {
		Load ("map1");
		Do ("tap FactorySlot");
		Assert.Equal ("You need to reach the level :2", TextOf ("FactorySlotMessage"));
		// Ten experience reaches level 2; closing the dialog and tapping again opens it once more.
		Do ("call ConTrollerExpLv addExp 10", "tap FactorySlot", "call SelectFactory BtX", "tap FactorySlot");
		Assert.True (Shown ("FactoryDialog"));
		Do ("call SelectFactory ClickBuild");
		// Building leaves 60 coins and puts Factory0 at x = 10.
		Assert.Equal (("60", 10f), (TextOf ("Coins"), GameObject.Find ("Factory0").transform.position.x));
		Load ("map1");
		Assert.True (Shown ("Factory0") && !Shown ("FactorySlot"));
	}

	[Fact]
	public void AFactoryTurnsTwoGoodsIntoOneAndIsRemoved () {
		Saved (("idgiaidoan14", 1), ("nbshop0", 1), ("nbshop1", 1), ("SaveLV", 2));
		Do ("tap Factory0");
		// With one each of goods 0 and 1 and a saved level of 2, the produce button starts
		// enabled.
		Assert.True (GameObject.Find ("ProduceButton").GetComponent<Button> ().enabled);
		Do ("call Factory0 StartSanXuat");
		Assert.True (Shown ("Smoke"));
		Assert.Equal (0, ControllerShop.Instance.nbShop [0] + ControllerShop.Instance.nbShop [1]);
		Do ("wait 31");
		// After 31 s the output, good 2, is stocked and saved as 1.
		Assert.Equal ((1, 1, 5), (PlayerPrefs.GetInt ("nbshop2map1"), ControllerShop.Instance.nbShop [2], ConTrollerExpLv.Instance.number [1]));
		Do ("tap Factory0");
		Assert.False (GameObject.Find ("ProduceButton").GetComponent<Button> ().enabled);
		// A press on a button over the factory leaves its size as it was.
		EventSystem.current.pointerOverUI = true;
		Do ("tap Factory0");
		EventSystem.current.pointerOverUI = false;
		Assert.Equal (1f, GameObject.Find ("Factory0").transform.localScale.x, 3);
		Do ("call Factory0 RemoteNhaMay");
		Load ("map1");
		// Removing the factory is saved: after reload it is gone and the slot builds again.
		Assert.False (Shown ("Factory0"));
		Do ("tap FactorySlot");
		Assert.True (Shown ("FactoryDialog"));
	}

	[Fact]
	public void ASackFeedsHungryAnimalsOfItsFeed () {
		Saved (("idgiaidoan10", 1), ("idgiaidoan12", 1), ("idcayruong12", 1), ("thucan0", 2));
		Do ("drag Sack0 Animal1-0", "wait 0.5");
		// Sack 0 holds chicken feed, so the cow stays hungry and the sack keeps 2.
		Assert.Equal (("cow-hungry", "2"), (SpriteOf ("Animal1-0"), TextOf ("Sack0")));
		Do ("drag Sack0 Animal0-0", "wait 0.5");
		Assert.Equal (("chicken-fed", "1", 1), (SpriteOf ("Animal0-0"), TextOf ("Sack0"), PlayerPrefs.GetInt ("thucan0map1")));
		Do ("drag Sack0 Animal0-1", "wait 0.5");
		// The second chicken empties the sack: it shows empty and moves to y = -2, and the saved
		// count reaches 0.
		Assert.Equal (("chicken-fed", "empty-sack", -2f), (SpriteOf ("Animal0-1"), SpriteOf ("Sack0"), GameObject.Find ("Sack0").transform.position.y));
		Assert.Equal (0, PlayerPrefs.GetInt ("thucan0map1"));
	}

	[Fact]
	public void HelpLocksTheCameraAndHintsAreMarkedDone () {
		Saved (("SaveLV", 3));
		// The help dialog stops the camera, so the 100-pixel swipe leaves x at 0.
		Do ("call HDChuong hdBam", "wait 0.5", "swipe 100 0");
		Assert.True (Shown ("HelpPanel0"));
		Assert.Equal (0f, CameraAt.x);
		Do ("call HDChuong Yes", "wait 0.5", "swipe 100 0");
		Assert.False (Shown ("HelpDialog"));
		// Once closed, a 100-pixel swipe moves the camera 1 unit the other way, at 100 pixels per
		// unit.
		Assert.Equal (-1f, CameraAt.x);
		Do ("tap MainHouse", "wait 0.3");
		Assert.True (!Shown ("Hint3") && Shown ("Hint4"));
		Do ("call ConTrollerExpLv addExp 70", "tap MainHouse", "wait 0.3");
		Assert.False (Shown ("Hint4"));
		Assert.Equal (1, PlayerPrefs.GetInt ("hdall4map1"));
	}

	[Fact]
	public void ExperienceRaisesTheLevelShownOnTheMenu () {
		Load ("map1");
		Do ("call ConTrollerExpLv addExp 30");
		// Thirty experience from a new game raises the level to 3, and the saved level shows on
		// the menu.
		Assert.Equal ("3", TextOf ("Level"));
		Load ("menu");
		Do ("call Menu ClickPlay");
		Assert.Equal ("3", TextOf ("Map1Level"));
	}

	[Fact]
	public void ASwipePansTheCameraUnlessADialogIsOpenOrASackIsDragged () {
		Saved (("idgiaidoan10", 1), ("thucan0", 1));
		Do ("swipe 100 50");
		// The camera moves against the finger: 100 and 50 pixels become -1 and -0.5 units.
		Assert.Equal ((-1f, -0.5f), (CameraAt.x, CameraAt.y));
		Do ("tap Plot0", "swipe 100 50", "call SelectTree BtX", "wait 0.2", "drag Sack0 Plot0");
		// Neither a swipe over the open crop dialog nor a sack drag moves the camera from -1.
		Assert.Equal (-1f, CameraAt.x);
	}
}
