/*
 * Runs the factory build dialog. ShowDaiLog remembers the tapped slot, ClickBuild charges for it,
 * saves stage 1 under the slot's id and places the factory, and BtX closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Factory build dialog for ClickSelectFactory slots; arrays are indexed by the slot's idNhaMay.
/// </summary>
public class SelectFactory : MonoBehaviour {
	public static SelectFactory Instance;
	public GameObject ObjDailog;
	public Text txtName;
	public Text gia;
	public Image imgshow;
	public Sprite[] ImgShow;
	public string[] namenhamay;
	public string[] nametiengviet;
	public int[] Ltgia;
	public GameObject[] nhamay;
	ClickSelectFactory mslot;
	void Awake(){
		Instance = this;
	}
	public void ShowDaiLog(GameObject pos){
		Singleton<TouchCamera>.Instance.khoa = false;
		mslot = pos.GetComponent<ClickSelectFactory> ();
		int id = mslot.idNhaMay;
		imgshow.sprite = ImgShow [id];
		if (Application.systemLanguage.ToString () == "Vietnamese") {
			txtName.text = nametiengviet [id];
			gia.text = "Giá : " + Ltgia [id];
		} else {
			txtName.text = namenhamay [id];
			gia.text = "Coin : " + Ltgia [id];
		}
		ObjDailog.SetActive (true);
	}
	public void ClickBuild(){
		// Uses the slot remembered by the last ShowDaiLog.
		int gianow = Ltgia [mslot.idNhaMay];
		if (CoinAddMinus.coincs.Coin >= gianow) {
			CoinAddMinus.coincs.minusCoin (gianow);
			ManagerGame mManager = ManagerGame.Instance;
			mManager.idGiaidoan [mslot.idme] = 1;
			PlayerPrefs.SetInt ("idgiaidoan" + mslot.idme + mManager.namemap, 1);
			mslot.idgiaidoan = 1;
			loadUpFactory (mslot.gameObject, mslot.idme);
		} else {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (0);
		}
		// The dialog closes whether or not the build went through.
		BtX ();
	}
	/// <summary>
	/// Places the slot's factory; its id is idpos + 1 so its stage never shares the slot's.
	/// </summary>
	public void loadUpFactory(GameObject pos, int idpos){
		// The factory appears at the slot's position, and the slot is hidden.
		GameObject nha = Instantiate (nhamay [pos.GetComponent<ClickSelectFactory> ().idNhaMay], pos.transform.position, Quaternion.identity);
		nha.GetComponent<NhaMayAll> ().objInsMe = pos;
		// Slot 14 gives factory id 15, and ManagerGame.RemotePos(15) later resets both 14 and 15.
		nha.GetComponent<NhaMayAll> ().id = idpos + 1;
		pos.SetActive (false);
	}
	public void BtX(){
		ObjDailog.SetActive (false);
		Singleton<TouchCamera>.Instance.khoa = true;
	}
}
