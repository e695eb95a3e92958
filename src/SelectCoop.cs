/*
 * Runs the coop purchase dialog. ShowDaiLog opens it for a clicked slot, disables camera touch,
 * greys out coop types the player cannot afford or lacks the level for, and preselects one.
 * ClickChoose charges coins, spawns the coop and saves the slot's stage and type per map. BtX
 * closes the dialog and restores touch. loadUpCoop respawns a saved coop from ManagerGame's stored
 * type.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SelectCoop : MonoBehaviour {
	public static SelectCoop Instance;
	public GameObject ObjDailog;
	public GameObject dailogmua;
	public Text txtName;
	public Text gia;
	public Text soconvat;
	public Text time;
	public Text lvunclock;
	public Image imgshow;
	public Sprite[] ImgShow;
	public Sprite[] iconUnclock;
	public Sprite[] icClock;
	public string[] nameconvat;
	public string[] namecontiengviet;
	public Button[] Bt;
	public int[] Ltgia;
	public int[] Ltsoconmax;
	public int[] Lttimept;
	public int[] LtUnclcock;
	public GameObject[] chuong;
	private GameObject poschuongtarget;
	private GameObject chuongIns;
	private ClickSelectCoop mchuong;
	private ControllerShop mShop;
	private int idchuongnow;
	private int idposSelect;
	private ManagerGame mManager;
	void Awake(){
		Instance = this;
		mManager = ManagerGame.Instance;
		mShop=ControllerShop.Instance;
		for (int i=0;i<Bt.Length;i++){
			// The sprites set on the buttons in the scene become the unlocked icons, so Checkkhoa
			// can swap back after showing a locked one.
			iconUnclock [i] = Bt [i].image.sprite;
		}
	}

	public void loadUpCoop(GameObject pos,int idpos)
	{
		// idcayruong[idpos] holds the type saved by ClickChoose, and the coop's id is one-based.
		chuongIns = Instantiate (chuong [mManager.idcayruong [idpos]], pos.transform.position, Quaternion.identity);
		chuongIns.GetComponent<ChuongTrai> ().objInsMe = pos.gameObject;
		chuongIns.GetComponent<ChuongTrai> ().id = idpos + 1;
		// The empty slot marker is hidden while the coop occupies its position.
		pos.SetActive (false);
	}
	void Checkkhoa()
	{
		for (int i = 0; i < Bt.Length; i++) {
			// A type is available only when both the coin price and the level requirement are met.
			if (CoinAddMinus.coincs.Coin>=Ltgia[i]&& ConTrollerExpLv.Instance.number[0]>=LtUnclcock[i]) {
				Bt[i].image.sprite=iconUnclock[i];
				Bt [i].enabled = true;
			} else {
				Bt[i].image.sprite=icClock[i];
				Bt [i].enabled = false;
			}
		}
	}
	public void ShowDaiLog(GameObject pos)
	{
		Singleton<TouchCamera>.Instance.khoa=false;
		poschuongtarget = pos.gameObject;
		mchuong=poschuongtarget.GetComponent<ClickSelectCoop>();
		idposSelect=mchuong.idme;
		ObjDailog.SetActive (true);
		iTween.ScaleTo(dailogmua.gameObject,iTween.Hash("scale",new Vector3(0.9f, 0.9f,0),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
		Checkkhoa ();
		// Selects the first available type. Each unavailable type before it calls SelectChuong(0),
		// so type 0 stays shown when none is available.
		for (int i = 0; i < Bt.Length; i++) {
			if (CoinAddMinus.coincs.Coin>=Ltgia[i]&& ConTrollerExpLv.Instance.number[0]>=LtUnclcock[i]) {
				SelectChuong(i);
				break;
			}
			SelectChuong(0);
		}
	}
	public void SelectChuong(int id)
	{
		ControllerSound.sound.Sound1 (1);
		idchuongnow = id;
		imgshow.sprite = ImgShow [id];
		// Any system language other than Vietnamese gets the English labels.
		if (Application.systemLanguage.ToString () != "Vietnamese")
		{
			txtName.text =  nameconvat[id];
			gia.text ="Coin : " + Ltgia[id];
			soconvat.text = "Number of animals : " + Ltsoconmax[id];
			time.text = "Time : " + Lttimept[id] + "/ animal";
			lvunclock.text="Level Unclock : "+ LtUnclcock[id];

		}
		else if (Application.systemLanguage.ToString () == "Vietnamese")
		{
			txtName.text =  namecontiengviet[id];
			gia.text = "Giá : " + Ltgia[id];
			soconvat.text="Số con tối đa : " + Ltsoconmax[id];
			time.text = "Thời gian : " + Lttimept[id] +"/ Con vật";
			lvunclock.text="Cấp mở khóa : "+ LtUnclcock[id];
		}
	}

	public void BtX()
	{
		ControllerSound.sound.Sound2 (12);
		iTween.ScaleTo(dailogmua.gameObject,iTween.Hash("scale",new Vector3(0.001f, 0.001f,0),"time",0.5f,"easetype",iTween.EaseType.linear));
		ObjDailog.SetActive (false);
		// Camera touch returns only 0.1 s later, not in the same frame as the close.
		StartCoroutine (battouchcam ());
	}
	IEnumerator battouchcam()
	{
		yield return new WaitForSeconds (0.1f);
		Singleton<TouchCamera>.Instance.khoa=true;

	}
	public void ClickChoose()
	{
		// A failed buy shows message 0 when only coins are short and message 2 when only the level
		// is short. Nothing is shown when both are short.
		if (CoinAddMinus.coincs.Coin >= Ltgia[idchuongnow] && ConTrollerExpLv.Instance.number[0] >= LtUnclcock[idchuongnow]) {
			CoinAddMinus.coincs.minusCoin (Ltgia[idchuongnow]);
			chuongIns = Instantiate (chuong [idchuongnow], poschuongtarget.transform.position, Quaternion.identity);
			chuongIns.GetComponent<ChuongTrai> ().objInsMe = poschuongtarget.gameObject;
			chuongIns.GetComponent<ChuongTrai> ().id = idposSelect + 1;
			mManager.idGiaidoan [idposSelect] = 1;
			// Keys combine the slot index and the map name, so each map keeps its own slot stages
			// and coop types.
			PlayerPrefs.SetInt ("idgiaidoan" + idposSelect+mManager.namemap, 1);
			mManager.idcayruong [idposSelect] = idchuongnow;
			PlayerPrefs.SetInt ("idcayruong" + idposSelect+mManager.namemap, idchuongnow);
			poschuongtarget.SetActive (false);
		} else if (CoinAddMinus.coincs.Coin < Ltgia [idchuongnow] && ConTrollerExpLv.Instance.number [0] >= LtUnclcock [idchuongnow]) {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (0);
		} else if (CoinAddMinus.coincs.Coin >= Ltgia [idchuongnow] && ConTrollerExpLv.Instance.number [0] < LtUnclcock [idchuongnow]) {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (2);
		}
		// The dialog closes after every choice, whether the purchase succeeded or not.
		BtX ();
	}
	public void clickkho()
	{
		mShop.Show ();
		BtX ();
	}
}
