/*
 * Builds each scene's object tree in code. Build sends "menu" to Menu and every other name to Map.
 * Map first creates the controllers and dialogs, then templates under an inactive Prefabs panel,
 * then the buildings, plots and slots that refer to them. Obj, Panel, Label, Picture, Sprite and
 * Arts create the named objects; Panel objects start inactive. Position ids given out here index
 * ManagerGame's arrays of nbPos entries.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built from its classes with the values a designer would set, and blank
/// placeholder sprites named after what they show. "menu" is the first scene; any other name is
/// a map of that name.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Any name but "menu", even an empty one, becomes ManagerGame.namemap, which is appended to
	/// every PlayerPrefs key, so each map keeps separate saves.
	/// </summary>
	public static void Build (string name) {
		if (name == "menu") {
			Menu ();
		} else {
			Map (name);
		}
	}

	public static void Menu () {
		Camera ();
		Sound ();
		GameObject buttons = Obj ("MainButtons"), maps = Panel ("MapPanel");
		var home = Obj ("Menu").AddComponent<ObjPlayHome> ();
		home.chano = Sprite (Obj ("Board"), "menu-board").gameObject;
		home.setting1 = buttons;
		home.setting2 = maps;
		// The board's two positions sit 3 units below and above the origin.
		home.pos1 = Obj ("BoardDown", null, 0, -3).transform;
		home.pos2 = Obj ("BoardUp", null, 0, 3).transform;
		home.nameMap = new [] { "map1", "map2" };
		var levels = Obj ("MapLevels").AddComponent<QuanLiShowLvMap> ();
		// The same array instance, so the menu and the level display list the same maps in the
		// same order; txtShow and nb are sized 2 to match it.
		levels.key = home.nameMap;
		levels.txtShow = new [] { Label ("Map1Level", maps), Label ("Map2Level", maps) };
		levels.nb = new int[2];
	}

	public static void Map (string name) {
		// Only map scenes get a TouchCamera; its dialogs set Singleton<TouchCamera>.Instance.khoa
		// when they open and close.
		Camera ().AddComponent<TouchCamera> ();
		Sound ();
		var manager = Obj ("ManagerGame").AddComponent<ManagerGame> ();
		manager.namemap = name;
		// The highest id used is 15, the factory placed on slot 14, so nbPos must stay above it.
		manager.nbPos = 16;
		// Indexed by crop id, 0 wheat and 1 corn, the same order as SelectTree's arrays.
		manager.caymam = Arts ("wheat-seedling", "corn-seedling");
		manager.caytrung = Arts ("wheat-growing", "corn-growing");
		manager.caythuhoach = Arts ("wheat-ripe", "corn-ripe");
		var shop = Obj ("ControllerShop").AddComponent<ControllerShop> ();
		shop.nbShop = new int[3];
		shop.idthucan = new int[2];
		shop.dailog = Panel ("StorageDialog");
		// The label arrays must be no longer than nbShop and idthucan, since ControllerShop.Show
		// indexes both by label count.
		shop.txtNbShop = new [] { Label ("StoredWheat", shop.dailog), Label ("StoredCorn", shop.dailog), Label ("StoredChickenFeed", shop.dailog) };
		shop.txtThucAn = new [] { Label ("StoredFeed0", shop.dailog), Label ("StoredFeed1", shop.dailog) };
		var coins = Obj ("CoinAddMinus").AddComponent<CoinAddMinus> ();
		// Used only when this map has no saved coin count.
		coins.coinStart = 100;
		coins.txtCoin = Label ("Coins", null);
		Obj ("ConTrollerExpLv").AddComponent<ConTrollerExpLv> ().txtLv = Label ("Level", null);
		GameObject notice = Obj ("ControllerShowThongbao");
		notice.AddComponent<ControllerShowThongbao> ().txtThongbao = Label ("Notice", notice);
		// Child 0 is the Notice label made just above; it stays hidden until ShowTxt turns it on.
		notice.transform.GetChild (0).gameObject.SetActive (false);

		var need = Obj ("ShowYeuCau").AddComponent<ShowYeuCau> ();
		need.dailog = Panel ("RequirementDialog");
		need.anhNhaDk = Picture ("RequiredBuilding", need.dailog);
		need.anhNhaDcNang = Picture ("LockedThing", need.dailog);
		need.txtYeuCau = Label ("Requirement", need.dailog);
		var upgrade = Obj ("DaiLogNangCap").AddComponent<DaiLogNangCap> ();
		upgrade.dailog = Panel ("UpgradeDialog");
		upgrade.imgVatUnclock = Picture ("UpgradeUnlocks", upgrade.dailog);
		upgrade.imgShowNext = Picture ("UpgradeNextLevel", upgrade.dailog);
		upgrade.txtTen = Label ("UpgradeName", upgrade.dailog);
		upgrade.txtGia = Label ("UpgradePrice", upgrade.dailog);
		upgrade.txtLvUnclock = Label ("UpgradeLevel", upgrade.dailog);
		var hints = Obj ("HDAllGame").AddComponent<HDAllGame> ();
		hints.idhd = new int[5];
		// Hint objects 0-4, in the order of HDAllGame.idhd; Tat hides hints 1, 3 and 4.
		hints.objHd = Enumerable.Range (0, 5).Select (i => Sprite (Obj ("Hint" + i), "hint-arrow").gameObject).ToArray ();
		GameObject clock = Clock ("Clock", null);

		var trees = Obj ("SelectTree").AddComponent<SelectTree> ();
		// Crop 0, wheat: timept 30, price 10, level 1, 2 turns; crop 1, corn: timept 60, price 20,
		// level 2, 1 turn.
		trees.timept = new [] { 30, 60 };
		trees.gia = new [] { 10, 20 };
		trees.lvcan = new [] { 1, 2 };
		trees.turn = new [] { 2, 1 };
		trees.nameEn = new [] { "Wheat", "Corn" };
		trees.nameVi = new [] { "Lúa mì", "Ngô" };
		trees.dailog = Panel ("CropDialog");
		trees.txtCay = new [] { Label ("Crop0", trees.dailog), Label ("Crop1", trees.dailog) };

		// Because this panel is inactive, its children stay hidden and serve as templates:
		// SelectFactory instantiates nhamay from here.
		GameObject prefabs = Panel ("Prefabs");
		GameObject sparkle = Sprite (Obj ("Sparkle", prefabs), "sparkle").gameObject;
		GameObject harvest = Obj ("HarvestEffect", prefabs);
		var effect = harvest.AddComponent<EffectThuHoach> ();
		effect.vatpham = Sprite (harvest, null);
		effect.imgeffect = Arts ("chicken-feed");
		// One exp entry, matching the single sprite in imgeffect.
		effect.exp = new [] { 5 };

		var coop = Obj ("SelectCoop").AddComponent<SelectCoop> ();
		coop.ObjDailog = Panel ("CoopDialog");
		coop.dailogmua = Obj ("CoopBuyPanel", coop.ObjDailog);
		coop.txtName = Label ("CoopName", coop.dailogmua);
		coop.gia = Label ("CoopPrice", coop.dailogmua);
		coop.soconvat = Label ("CoopAnimals", coop.dailogmua);
		coop.time = Label ("CoopTime", coop.dailogmua);
		coop.lvunclock = Label ("CoopLevel", coop.dailogmua);
		coop.imgshow = Picture ("CoopPicture", coop.dailogmua);
		coop.ImgShow = Arts ("chicken-coop", "cow-barn");
		coop.iconUnclock = new Sprite[2];
		coop.icClock = Arts ("chicken-coop-locked", "cow-barn-locked");
		coop.nameconvat = new [] { "Chicken coop", "Cow barn" };
		coop.namecontiengviet = new [] { "Chuồng gà", "Chuồng bò" };
		// The index gives CoopButton0 for chicken and CoopButton1 for cow, each with its kind's
		// button art.
		coop.Bt = new [] { "chicken", "cow" }.Select ((kind, i) => {
			GameObject button = Obj ("CoopButton" + i, coop.dailogmua);
			button.AddComponent<Image> ().sprite = new Sprite (kind + "-button");
			return button.AddComponent<Button> ();
		}).ToArray ();
		// Indexed 0 chicken coop, 1 cow barn: prices 30 and 80, at most 2 animals, times 60 and
		// 120, levels 1 and 3.
		coop.Ltgia = new [] { 30, 80 };
		coop.Ltsoconmax = new [] { 2, 2 };
		coop.Lttimept = new [] { 60, 120 };
		coop.LtUnclcock = new [] { 1, 3 };
		// The coop id also becomes each animal's feed id, so chickens eat feed 0 and cows feed 1.
		coop.chuong = new [] { Coop (prefabs, 0, "chicken", sparkle), Coop (prefabs, 1, "cow", sparkle) };

		var factories = Obj ("SelectFactory").AddComponent<SelectFactory> ();
		factories.ObjDailog = Panel ("FactoryDialog");
		factories.txtName = Label ("FactoryName", factories.ObjDailog);
		factories.gia = Label ("FactoryPrice", factories.ObjDailog);
		factories.imgshow = Picture ("FactoryPicture", factories.ObjDailog);
		factories.ImgShow = Arts ("feed-mill");
		factories.namenhamay = new [] { "Feed mill" };
		factories.nametiengviet = new [] { "Nhà máy thức ăn" };
		factories.Ltgia = new [] { 40 };
		// Each factory array has a single entry, so the only valid idNhaMay is 0.
		factories.nhamay = new [] { Factory (prefabs, sparkle, harvest) };

		var help = Obj ("HDChuong").AddComponent<HDChuong> ();
		help.dailog = Panel ("HelpDialog");
		help.objHd = new [] { Panel ("HelpPanel0", help.dailog), Panel ("HelpPanel1", help.dailog) };
		help.idhd = new int[2];
		// The only label created with starting text.
		help.nameDailog = new [] { Label ("HelpTitle", help.dailog, "Help") };

		// Buildings: a main house opening two warehouses, each with plots, and a coop manager house
		// opening two coop slots; a factory slot. Position ids: plots 0-9, coops 10 and 12,
		// factory slot 14 (its factory takes 15).
		GameObject main = Obj ("MainHouse", null, 0, 6);
		// Main house, id 0: gold {0, 0, 50, 100} and levels {0, 0, 2, 4}, one entry for each value
		// from 0 up to captarget 3.
		House (main, 0, "Main house", "Nhà chính", "warehouse", new [] { 0, 0, 50, 100 }, new [] { 0, 0, 2, 4 }, upgrade, sparkle);
		GameObject[] warehouses = new GameObject[2];
		int plot = 0;
		for (int k = 0; k < 2; k++) {
			GameObject house = warehouses [k] = Obj ("Warehouse" + k, null, -8, 2 - 6 * k);
			// Only Warehouse0 starts with its HouseKho enabled; Warehouse1 sits 6 units lower, at
			// y -4.
			House (house, 1 + k, "Warehouse", "Nhà kho", "plot", new [] { 0, 0, 30, 60 }, new [] { 0, 0, 2, 3 }, upgrade, sparkle).enabled = k == 0;
			var kho = house.AddComponent<NhaKho> ();
			kho.nbUnclock = k + 1;
			kho.mainHouse = main;
			kho.imgruongmokhoa = new Sprite ("plot-open");
			kho.nbcandat = k + 1;
			kho.nhaitme = new Sprite ("warehouse");
			// 6 plots in warehouse 0 and 4 in warehouse 1, so plot ids run 0-5, then 6-9.
			kho.ltRuong = new GameObject[k == 0 ? 6 : 4];
			for (int i = 0; i < kho.ltRuong.Length; i++, plot++) {
				// Column i % 3 and row i / 3 with 1.5 spacing: warehouse 0, i = 4 gives x = -6 +
				// 1.5 = -4.5, y = 3 - 1.5 = 1.5. The first four plots in each warehouse need level
				// 1, the rest level 2.
				kho.ltRuong [i] = Plot (plot, -6 + 1.5f * (i % 3), 3 - 6 * k - 1.5f * (i / 3), house, i < 4 ? 1 : 2, clock, sparkle);
			}
		}
		// Added after the loop, once both warehouses exist.
		main.AddComponent<NhaChinh> ().nhakho = warehouses;

		GameObject coopHouse = Obj ("CoopHouse", null, 13, 4);
		House (coopHouse, 3, "Coop manager", "Nhà quản lí chuồng", "coop-slot", new [] { 0, 0, 40, 80 }, new [] { 0, 0, 2, 3 }, upgrade, sparkle);
		var coops = coopHouse.AddComponent<NhaQuanLiChuong> ();
		coops.nbUn = new [] { 0, 1, 2 };
		coops.chuong = new [] { 10, 12 }.Select ((id, i) => {
			// Slot i sits at x = 10 + 6i and takes position id 10 or 12.
			GameObject slot = Sprite (Obj ("CoopSlot" + i, null, 10 + 6 * i, 0), "coop-slot").gameObject;
			var select = slot.AddComponent<ClickSelectCoop> ();
			select.idme = id;
			select.TxtYeuCau = Label ("CoopSlotMessage" + i, slot);
			// The requirement message stays hidden until a tap on a locked slot shows it.
			select.TxtYeuCau.gameObject.SetActive (false);
			return slot;
		}).ToArray ();

		GameObject factorySlot = Sprite (Obj ("FactorySlot", null, 10, -6), "factory-slot").gameObject;
		var slotFactory = factorySlot.AddComponent<ClickSelectFactory> ();
		slotFactory.idme = 14;
		// The factory slot is position 14 and needs level 2.
		slotFactory.lvcan = 2;
		slotFactory.TxtYeuCau = Label ("FactorySlotMessage", factorySlot);
		slotFactory.TxtYeuCau.gameObject.SetActive (false);
	}

	/// <summary>
	/// The house gets a SpriteRenderer with no sprite. Its art names come from the name: "Coop
	/// manager" becomes "coop-manager-0" to "coop-manager-3". cap and capStart start at 1 with
	/// captarget 3, and the diamond prices are all zero.
	/// </summary>
	static HouseKho House (GameObject go, int id, string name, string nameVi, string unlocks, int[] gold, int[] level, DaiLogNangCap dialog, GameObject effect) {
		Sprite (go, null);
		var house = go.AddComponent<HouseKho> ();
		house.idhouse = id;
		house.cap = house.capStart = 1;
		house.captarget = 3;
		house.giagold = gold;
		house.giakimcuong = new int[4];
		house.lvUnclock = level;
		string art = name.ToLower ().Replace (' ', '-');
		house.imgCap = Arts (art + "-0", art + "-1", art + "-2", art + "-3");
		house.vatMokhoa = new Sprite (unlocks);
		house.Dailog = dialog.gameObject;
		house.effect = effect;
		house.nameItme = name;
		house.nameviet = nameVi;
		return house;
	}

	/// <summary>
	/// A plot starts with locked art and a child Crop object whose empty renderer is left for the
	/// crop art. RuongCS stays disabled, and BaoRuongClock gets the needed level and the owning
	/// warehouse's renderer.
	/// </summary>
	static GameObject Plot (int id, float x, float y, GameObject house, int level, GameObject clock, GameObject effect) {
		GameObject go = Obj ("Plot" + id, null, x, y);
		Sprite (go, "plot-locked");
		Sprite (Obj ("Crop" + id, go), null);
		var field = go.AddComponent<RuongCS> ();
		field.idme = id;
		field.imgcay = new Sprite[3];
		field.imgdat = Arts ("soil", "soil-planted");
		field.Clock = clock;
		field.effect = effect;
		field.enabled = false;
		var locked = go.AddComponent<BaoRuongClock> ();
		locked.nbcapcan = level;
		locked.imgItmeUp = new Sprite ("plot");
		locked.imgCanNang = house.GetComponent<SpriteRenderer> ();
		return go;
	}

	/// <summary>A coop prefab: two animals eating feed id, and the sack of that feed.</summary>
	static GameObject Coop (GameObject prefabs, int id, string kind, GameObject effect) {
		GameObject coop = Obj ("Coop" + id, prefabs);
		Sprite (coop, kind + "-coop");
		coop.AddComponent<ChuongTrai> ().dailogAn = Panel ("FeedDialog" + id, coop);
		for (int i = 0; i < 2; i++) {
			// The two animals sit at local x -1 and 1, tagged "convat".
			GameObject animal = Obj ("Animal" + id + "-" + i, coop, 2 * i - 1, 1);
			animal.tag = "convat";
			Sprite (animal, kind + "-hungry");
			animal.AddComponent<Collider2D> ();
			var convat = animal.AddComponent<ConVat> ();
			convat.idthucan = id;
			convat.imgMe = Arts (kind + "-hungry", kind + "-fed");
		}
		GameObject sack = Obj ("Sack" + id, coop, 0, -2);
		Sprite (sack, null);
		sack.AddComponent<Collider2D> ();
		var feed = sack.AddComponent<BaoThucAn> ();
		// The count text sits on the sack object itself.
		feed.txtShow = sack.AddComponent<Text> ();
		feed.id = id;
		feed.imgMe = Arts (kind + "-feed-sack", "empty-sack");
		feed.Chuong = coop;
		feed.effect = effect;
		return coop;
	}

	static GameObject Factory (GameObject prefabs, GameObject effect, GameObject harvest) {
		GameObject factory = Obj ("Factory0", prefabs);
		Sprite (factory, "feed-mill");
		var mill = factory.AddComponent<NhaMayAll> ();
		mill.timept = 30;
		mill.idThucAn = 2;
		mill.nbyc1 = mill.nbyc2 = 1;
		mill.idyc2 = 1;
		mill.DaiLogSelect = Panel ("ProduceDialog", factory);
		GameObject button = Obj ("ProduceButton", mill.DaiLogSelect);
		button.AddComponent<Image> ();
		mill.BtSX = button.AddComponent<Button> ();
		mill.loaithucan = Arts ("produce", "produce-off");
		mill.DongHo = Clock ("FactoryClock", factory);
		mill.khoi = Panel ("Smoke", factory);
		Sprite (mill.khoi, "smoke");
		mill.effect = effect;
		mill.effectthuhoach = harvest;
		return factory;
	}

	/// <summary>
	/// An inactive panel with a time label; DongHoAllGame turns it on while counting.
	/// </summary>
	static GameObject Clock (string name, GameObject parent) {
		GameObject clock = Panel (name, parent);
		clock.AddComponent<DongHoAllGame> ().txtTime = Label (name + "Time", clock);
		return clock;
	}

	static GameObject Camera () {
		GameObject camera = Obj ("Main Camera");
		// Tagged so that Camera.main, which Commands relies on, finds it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		return camera;
	}

	static void Sound () {
		GameObject go = Obj ("ControllerSound");
		var sound = go.AddComponent<ControllerSound> ();
		sound.source = go.AddComponent<AudioSource> ();
		sound.clip1 = Enumerable.Range (0, 2).Select (i => new AudioClip { name = "sound1-" + i }).ToArray ();
		// 2 and 13 clips, so Sound1 takes indexes 0-1 and Sound2 takes 0-12.
		sound.clip2 = Enumerable.Range (0, 13).Select (i => new AudioClip { name = "sound2-" + i }).ToArray ();
	}

	/// <summary>
	/// x and y are local to the parent; a null parent leaves the object at the root.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0) {
		var go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3 (x, y);
		return go;
	}

	static GameObject Panel (string name, GameObject parent = null) {
		GameObject go = Obj (name, parent);
		go.SetActive (false);
		return go;
	}

	static Text Label (string name, GameObject parent, string text = "") {
		Text label = Obj (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Image Picture (string name, GameObject parent) => Obj (name, parent).AddComponent<Image> ();

	static SpriteRenderer Sprite (GameObject go, string art) {
		var renderer = go.AddComponent<SpriteRenderer> ();
		// A null art leaves the renderer empty, for a script or a later call to fill in.
		renderer.sprite = art == null ? null : new Sprite (art);
		return renderer;
	}

	static Sprite[] Arts (params string[] names) => names.Select (n => new Sprite (n)).ToArray ();
}
