using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played through the host's scenes as a player would.
/// </summary>
public class GameTests : IDisposable {
	readonly string prefs = Path.GetTempFileName ();

	public GameTests () {
		PlayerPrefs.path = prefs;
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadLevel ("menu");
		Engine.Frame ();
	}

	public void Dispose () => File.Delete (prefs);

	static void Do (params string[] commands) {
		foreach (string command in commands) {
			string said = Commands.Run (command);
			Assert.DoesNotContain ("no such", said);
		}
	}

	static void OpenMap (string map) => Do ("call Menu ClickPlay", "call Menu ClickMap " + (map == "map1" ? 0 : 1), "wait 0.5");

	static string SpriteOf (string name) => GameObject.Find (name).GetComponent<SpriteRenderer> ().sprite?.name;

	[Fact]
	public void APlantedCropRipensAfterItsGrowingTime () {
		OpenMap ("map1");
		Assert.Equal ("map1", ManagerGame.Instance.namemap);
		Do ("tap Plot0", "call SelectTree ChonCay 0");
		Assert.Equal ("wheat-seedling", SpriteOf ("Crop0"));
		Do ("wait 31");
		Assert.Equal ("wheat-ripe", SpriteOf ("Crop0"));
	}
}
