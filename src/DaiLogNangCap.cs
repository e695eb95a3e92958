/*
 * An upgrade dialog that a house fills in before it calls Show. BtNangCap checks coins, then
 * level, then charges giavang and calls UpGradeGold on the stored house.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade dialog; HouseKho fills the fields, then calls Show with itself.
/// </summary>
public class DaiLogNangCap : MonoBehaviour {
	public Image imgVatUnclock;
	public Image imgShowNext;
	public int nblv;
	public int giavang;
	public int giakimcuong;
	public int nblvUnclock;
	public string tennha;
	public GameObject dailog;
	public Text txtTen;
	public Text txtGia;
	public Text txtLvUnclock;
	GameObject house;
	public void Show (GameObject nha) {
		house = nha;
		bool vi = Application.systemLanguage.ToString () == "Vietnamese";
		// Shows the level after the upgrade: nblv 1 reads "level 2".
		txtTen.text = tennha + (vi ? " cấp " : " level ") + (nblv + 1);
		txtGia.text = (vi ? "Giá : " : "Coin : ") + giavang;
		txtLvUnclock.text = (vi ? "Cấp yêu cầu : " : "Level required : ") + nblvUnclock;
		dailog.SetActive (true);
		Singleton<TouchCamera>.Instance.khoa = false;
	}
	public void BtNangCap () {
		// Coins are checked before level, so a player short of both sees only notice 0.
		if (CoinAddMinus.coincs.Coin < giavang) {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (0);
		} else if (ConTrollerExpLv.Instance.number [0] < nblvUnclock) {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (2);
		} else {
			CoinAddMinus.coincs.minusCoin (giavang);
			house.GetComponent<HouseKho> ().UpGradeGold ();
			BtX ();
		}
	}
	public void BtX () {
		dailog.SetActive (false);
		Singleton<TouchCamera>.Instance.khoa = true;
	}
}
