/*
 * Runs the crop dialog for one plot. ShowDaiLog remembers the plot and lists each crop's name and
 * price; ChonCay checks coins, then level, then charges, saves the crop's turns and starts growing
 * on that plot.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Crop dialog for an empty plot; every array is indexed by crop id.
/// </summary>
public class SelectTree : Singleton<SelectTree> {
	public int[] timept;
	public int[] gia;
	public int[] lvcan;
	public int[] turn;
	public string[] nameEn;
	public string[] nameVi;
	public Text[] txtCay;
	public GameObject dailog;
	GameObject ruong;
	public void ShowDaiLog (GameObject pos) {
		ruong = pos;
		bool vi = Application.systemLanguage.ToString () == "Vietnamese";
		for (int i = 0; i < txtCay.Length; i++) {
			// In English, crop 0 reads "Wheat : 10".
			txtCay [i].text = (vi ? nameVi [i] : nameEn [i]) + " : " + gia [i];
		}
		dailog.SetActive (true);
		Singleton<TouchCamera>.Instance.khoa = false;
	}
	public void ChonCay (int id) {
		if (CoinAddMinus.coincs.Coin < gia [id]) {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (0);
		} else if (ConTrollerExpLv.Instance.number [0] < lvcan [id]) {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (2);
		} else {
			CoinAddMinus.coincs.minusCoin (gia [id]);
			RuongCS mruong = ruong.GetComponent<RuongCS> ();
			ManagerGame mManager = ManagerGame.Instance;
			// Turns are stored on the plot, in ManagerGame and in PlayerPrefs.
			mruong.turnTre = turn [id];
			mManager.TurnTree [mruong.idme] = turn [id];
			PlayerPrefs.SetInt ("turn" + mruong.idme + mManager.namemap, turn [id]);
			mruong.StartTreePt (id);
		}
		// The dialog closes whether or not a crop was planted.
		BtX ();
	}
	public void BtX () {
		dailog.SetActive (false);
		Singleton<TouchCamera>.Instance.khoa = true;
	}
	/// <summary>
	/// Adds (true) or takes one of crop id in storage.
	/// </summary>
	public void AddMinus (int id, bool add) {
		ControllerShop mshop = ControllerShop.Instance;
		mshop.nbShop [id] += add ? 1 : -1;
		// The new count is saved at once under "nbshop" + id + map name.
		PlayerPrefs.SetInt ("nbshop" + id + ManagerGame.Instance.namemap, mshop.nbShop [id]);
	}
}
