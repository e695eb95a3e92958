/*
 * Makes a tappable building whose upgrade level is saved in PlayerPrefs and picks its sprite from
 * imgCap. A short tap plays a sound, bounces the sprite, then either fills the upgrade dialog with
 * the next level's prices, unlock level and name, or shows a notice once the level reaches
 * captarget. UpGradeGold raises and saves the level, swaps the sprite and has any sibling NhaKho,
 * NhaQuanLiChuong or NhaChinh refresh what that level opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class HouseKho : MonoBehaviour {
	public int idhouse;
	public int cap;
	public int captarget;
	public int capStart;
	public int[] giagold;
	public int[] giakimcuong;
	public int[] lvUnclock;
	public Sprite[] imgCap;
	public Sprite vatMokhoa;
	bool check = false;
	Coroutine demcheck;
	ManagerGame mManager;
    DaiLogNangCap mdailogshop;
	public GameObject Dailog;
	public GameObject effect;
	public string nameItme;
	public string nameviet; 
	SpriteRenderer mSprite;
	HDAllGame hd;
	void Start(){
		mManager = ManagerGame.Instance;
		// The key joins "NhaKho", idhouse and the map name, so each building keeps a separate
		// level per map; capStart applies when nothing is saved.
		cap = PlayerPrefs.GetInt("NhaKho"+idhouse + mManager.namemap, capStart);
		mdailogshop = Dailog.GetComponent<DaiLogNangCap>();
		mSprite = GetComponent<SpriteRenderer> ();
		mSprite.sprite = imgCap [cap];
		// hd is fetched 0.1 s after Start instead of here; effectScale reads it on every tap.
		Invoke ("findHint", 0.1f);
	}
	void findHint(){
		hd = HDAllGame.Instance;
	}
	void OnMouseDown(){
		// The enabled check makes a disabled component ignore taps; NhaKho.UnclockRuong enables it
		// once unlocked.
		if (!EventSystem.current.IsPointerOverGameObject(0)&&enabled) {
			ControllerSound.sound.Sound1 (1);
			if (!check) {
				demcheck = StartCoroutine (chaydem ());
			}
		}
	}
	/// <summary>
	/// A press held past 0.08 s sets check, so the release counts as a hold and only resets the
	/// flag.
	/// </summary>
	IEnumerator chaydem(){
		yield return new WaitForSeconds (0.08f);
		check = true;
	}
	void OnMouseUp(){
		if (!check&&enabled) {
			if (demcheck != null) {
				StopCoroutine (demcheck);
			}
			if (!EventSystem.current.IsPointerOverGameObject(0)) {
				StartCoroutine (effectScale ());
			}
		} else if (check){
			check = false;
		}
	}
	IEnumerator effectScale(){
		// Each target scale is read from the current scale, growing by 0.1 and then shrinking
		// back.
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, 0),"time",0.1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, 0),"time",0.1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.1f);
		mdailogshop.imgVatUnclock.sprite = vatMokhoa;
		// Data for the next level comes from index cap + 1, so the arrays need captarget + 1
		// entries; with cap 1 and captarget 3 the dialog shows index 2.
		if (cap < captarget) {
			mdailogshop.nblv = cap;
			mdailogshop.giavang = giagold [cap + 1];
			mdailogshop.giakimcuong = giakimcuong [cap + 1];
			mdailogshop.nblvUnclock = lvUnclock [cap + 1];
			mdailogshop.imgShowNext.sprite = imgCap [cap + 1];
			if (Application.systemLanguage.ToString() != "Vietnamese") {
				mdailogshop.tennha = nameItme;
			}else if (Application.systemLanguage.ToString () == "Vietnamese") {
				mdailogshop.tennha = nameviet;
			}
			mdailogshop.Show (gameObject);
		}else if (cap >=captarget) {
			Singleton<ControllerShowThongbao>.Instance.ShowTxt (3);
		}
		// Checked after every tap: level counter at least 3 with hint slot 3 still 0, then at
		// least 5 with slot 4.
		if (ConTrollerExpLv.Instance.number [0] >= 3&&hd.idhd[3] == 0){
			hd.tathdnangcapquanlichuong ();
		}
		if (ConTrollerExpLv.Instance.number [0] >= 5&&hd.idhd[4] == 0){
			hd.tathdnangcapnhachinh ();
		}

	}
	public void UpGradeGold(){
		// Stops at captarget, the bound effectScale shows the dialog under.
		if (cap < captarget) {
			cap += 1;
			PlayerPrefs.SetInt ("NhaKho" + idhouse + mManager.namemap, cap);
			Instantiate (effect, transform.position, Quaternion.identity);
			mSprite.sprite = imgCap [cap];
			// Each sibling that is present is told about the new level.
			if (GetComponent<NhaKho> () != null) {
				GetComponent<NhaKho> ().UnclockRuong ();
			}
			if (GetComponent<NhaQuanLiChuong> () != null) {
				GetComponent<NhaQuanLiChuong> ().Unclock ();
			}
			if (GetComponent<NhaChinh> () != null) {
				GetComponent<NhaChinh> ().checkUnclock ();
			}
		}
	}
}
