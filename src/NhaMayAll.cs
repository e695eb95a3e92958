/*
 * A factory building that turns two shop items into one food item over time. In stage 0 a tap
 * toggles a select dialog whose produce button works only when the shop holds nbyc1 of idyc1 and
 * nbyc2 of idyc2. StartSanXuat spends those items, saves stage 1 and starts a countdown. In stage
 * 1 a tap shows the remaining seconds on the clock. sanxuat ticks once a second until it adds
 * idThucAn to the shop, resets the stage and start time, and spawns the harvest effects. Progress
 * lives in ManagerGame arrays and in PlayerPrefs keys ending in the map name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NhaMayAll : MonoBehaviour {
	public int id;
	public int idgiaidoan;
	public int timept;
	public int idThucAn;
	public int idspEffect;
	public GameObject objInsMe;
	public GameObject DaiLogSelect;
	public GameObject DongHo;
	public GameObject khoi;
	public GameObject effect;
	public GameObject effectthuhoach;
	public int nbyc1;
	public int nbyc2;
	public int idyc1;
	public int idyc2;
	int timeClock;
	int timedachay;
	public Sprite[] loaithucan;
	Coroutine demcheck;
	Coroutine demtatselect;
	bool check;
	bool phongto;
	public Button BtSX;
	ControllerShop mshop;
	ManagerGame mManager;
	DongHoAllGame mdongho;
	void Start(){
		mshop = ControllerShop.Instance;
		mManager = ManagerGame.Instance;
		mdongho = DongHo.GetComponent<DongHoAllGame>();
		// Loading is deferred 0.1 s through Invoke by method name, so renaming StartLoad would
		// stop it from running.
		Invoke ("StartLoad", 0.1f);
	}
	void StartLoad(){
		idgiaidoan = mManager.idGiaidoan [id];
		if (idgiaidoan == 1) {
			khoi.SetActive (true);
			if (mManager.timeStartLuoi [id] != 0) {
				// Elapsed seconds count from the saved start time. For example, timept 60 with a
				// start 20 s ago gives timeClock 40. A zero start time leaves timedachay
				// unchanged.
				timedachay = mManager.TimeNow - mManager.timeStartLuoi [id];
			}
			timeClock = timept - timedachay;
			StartCoroutine (sanxuat ());
		}
	}

	void OnMouseDown(){
		if (!EventSystem.current.IsPointerOverGameObject (0)) {
			// A press held past 0.1 s sets check, and its release is then not treated as a tap.
			if (!check) {
				demcheck = StartCoroutine (chaycheck());
			}
			// Press enlarges by 0.06 and release shrinks by the same, only after a press that
			// enlarged.
			transform.localScale = new Vector2 (transform.localScale.x + 0.06f, transform.localScale.y + 0.06f);
			phongto = true;
		}
	}
	IEnumerator chaycheck(){
		yield return new WaitForSeconds (0.1f);
		check = true;
	}
	void OnMouseUp(){
		if (phongto) {
			phongto = false;
			transform.localScale = new Vector2 (transform.localScale.x - 0.06f, transform.localScale.y - 0.06f);
		}
		if (!check) {
            ControllerSound.sound.Sound1(0);
			if (demcheck != null) {
				StopCoroutine (demcheck);
			}
			if (idgiaidoan == 0) {
				if (!DaiLogSelect.activeSelf) {
					DaiLogSelect.SetActive (true);
					iTween.ScaleTo (DaiLogSelect.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));
					Show ();
				} else if (DaiLogSelect.activeSelf) {
					if (demtatselect != null) {
						StopCoroutine (demtatselect);
					}
					DaiLogSelect.SetActive (false);
					// The dialog is reset to near-zero scale so the next open can bounce it up to
					// 1.
					DaiLogSelect.transform.localScale = new Vector2 (0.001f, 0.001f);
				}
			} else if (idgiaidoan == 1) {
				mdongho.Dem (timeClock);
			}
		} else if (check) {
			check = false;
		}
	}
	IEnumerator tatDailogSelect(){
		// Auto-closes the select dialog 4 s after Show, and each Show restarts this timer.
		yield return new WaitForSeconds (4f);
		DaiLogSelect.SetActive (false);
	}
	public void Show(){
		if (demtatselect != null) {
			StopCoroutine (demtatselect);
		}
		demtatselect = StartCoroutine (tatDailogSelect ());
		// The second sprite marks the button as unusable when either requirement is short.
		if (mshop.nbShop [idyc1] >= nbyc1 && mshop.nbShop [idyc2] >= nbyc2) {
			BtSX.enabled = true;
			BtSX.image.sprite = loaithucan [0];
		} else {
			BtSX.enabled = false;
			BtSX.image.sprite = loaithucan [1];
		}
	}
	/// <summary>
	/// Removes this building: it frees its position in ManagerGame, resets the placeholder slot's
	/// stage to 0 and shows the slot again.
	/// </summary>
	public void RemoteNhaMay(){
        ControllerSound.sound.Sound1(0);
        mManager.RemotePos (id);
		objInsMe.GetComponent<ClickSelectFactory> ().idgiaidoan = 0;
		objInsMe.SetActive (true);
		Destroy (gameObject);
	}
	public void StartSanXuat(){
        ControllerSound.sound.Sound1(0);
		if (mshop.nbShop [idyc1] >= nbyc1 && mshop.nbShop [idyc2] >= nbyc2) {
			mshop.nbShop [idyc1] -= nbyc1;
			PlayerPrefs.SetInt ("nbshop" + idyc1 + mManager.namemap, mshop.nbShop [idyc1]);
			mshop.nbShop [idyc2] -= nbyc2;
			PlayerPrefs.SetInt ("nbshop" + idyc2 + mManager.namemap, mshop.nbShop [idyc2]);
			khoi.SetActive (true);
			idgiaidoan = 1;
			mManager.idGiaidoan [id] = idgiaidoan;
			PlayerPrefs.SetInt ("idgiaidoan" + id + mManager.namemap, idgiaidoan);
			if (mManager.timeStartLuoi [id] != 0) {
				timedachay = mManager.TimeNow - mManager.timeStartLuoi [id];
			}
			// timedachay is computed from any earlier start time before LuuTimeNow is called.
			mManager.LuuTimeNow (id);
			timeClock = timept - timedachay;
			StartCoroutine (sanxuat ());
			if (demtatselect != null) {
				StopCoroutine (demtatselect);
			}
			DaiLogSelect.SetActive(false);
			DaiLogSelect.transform.localScale = new Vector2 (0.001f, 0.001f);
		}
	}
	/// <summary>
	/// A recursive countdown. Each call waits 1 s and, while timeClock is above 0, decrements it
	/// and starts a fresh coroutine. The call that finds timeClock at 0 or below delivers the item
	/// at once. For example, timeClock 2 delivers on the third call, about 2 s after the first.
	/// </summary>
	IEnumerator sanxuat(){
		if (timeClock <= 0) {
			mshop.nbShop [idThucAn]++;
			PlayerPrefs.SetInt ("nbshop" + idThucAn+mManager.namemap, mshop.nbShop [idThucAn]);
			idgiaidoan = 0;
			mManager.idGiaidoan [id] = idgiaidoan;
			timedachay = 0;
			PlayerPrefs.SetInt ("idgiaidoan" + id + mManager.namemap, idgiaidoan);
			// A start time of 0 means no run is in progress; StartLoad and StartSanXuat skip the
			// elapsed-time step for it.
			mManager.timeStartLuoi [id] = 0;
			PlayerPrefs.SetInt ("timestart" + id + mManager.namemap, 0);
			khoi.SetActive (false);
			Instantiate (effect, transform.position, Quaternion.identity);
			GameObject eff = Instantiate (effectthuhoach, transform.position, Quaternion.identity);
			eff.GetComponent<EffectThuHoach> ().id = idspEffect;
			eff.GetComponent<EffectThuHoach> ().chay ();
		}
		yield return new WaitForSeconds (1f);
		if (timeClock > 0) {
			timeClock--;
			StartCoroutine (sanxuat ());
		}
	}
}
