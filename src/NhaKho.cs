/*
 * Makes a building that stays locked until the main house's HouseKho level reaches nbUnclock.
 * While it is locked, a short tap shows the requirement panel with nbcandat and both sprites. Once
 * it is unlocked, its own HouseKho is enabled and handles taps. Its level opens chests in ltRuong.
 * UnclockRuong runs 0.1 s after Start, from NhaChinh and after a HouseKho upgrade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class NhaKho : MonoBehaviour {
	int id;
	int cap;
	bool check = false;
	bool checkkhoa = false;
	Coroutine demcheck;
	ManagerGame mManager;
	public int nbUnclock;
    HouseKho mHouseKho;
	public GameObject mainHouse;
	HouseKho mMainHouse;
	public GameObject[] ltRuong;
	public Sprite imgruongmokhoa;
	public int nbcandat;
	public Sprite nhaitme;
	ShowYeuCau myeucau;
	SpriteRenderer sprMainHouse;
	void Start(){
		mManager = ManagerGame.Instance;
		myeucau = ShowYeuCau.Instance;
		Invoke ("UnclockRuong",0.1f);
		sprMainHouse = mainHouse.GetComponent<SpriteRenderer> ();
	}
	void OnMouseDown(){
		// The hold timer here is 0.2 s, longer than HouseKho's 0.08 s.
		if (!EventSystem.current.IsPointerOverGameObject(0)&&!check) {
			demcheck = StartCoroutine (chaydem ());
		}
	}
	IEnumerator chaydem(){
		yield return new WaitForSeconds (0.2f);
		check = true;
	}
	void OnMouseUp(){
		if (!check) {
			if (demcheck != null) {
				StopCoroutine (demcheck);
			}
			if (!EventSystem.current.IsPointerOverGameObject(0)) {
				// checkkhoa becomes true once unlocked, so the panel appears only while locked.
				if (!checkkhoa) {
					StartCoroutine (effectScale ());
				}
			}
		} else if (check){
			check = false;
		}
	}
	IEnumerator effectScale(){
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, 0),"time",0.1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, 0),"time",0.1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.1f);
		myeucau.nbcan = nbcandat;
		myeucau.imgNhaDk = sprMainHouse.sprite;
		myeucau.imgnhadcnang = nhaitme;
		myeucau.Show ();
	}
	public void UnclockRuong(){
		mMainHouse = mainHouse.GetComponent<HouseKho> ();
        // With nbUnclock 2 and a main level of 2 the building unlocks; while it is locked cap
        // stays 0, so the loop opens nothing.
        if (nbUnclock <= mMainHouse.cap) {
			checkkhoa = true;
			GetComponent<HouseKho> ().enabled = true;
            mHouseKho = GetComponent<HouseKho>();
			cap = mHouseKho.cap;
		}
		// Level 1 opens indices 0–3, level 2 opens 0–7 and level 3 opens all. Each opened chest
		// gets the open sprite, its BaoRuongClock disabled and its RuongCS enabled. Nothing is
		// relocked.
		for (int i = 0; i < ltRuong.Length;i++) {
			if (cap == 1) {
				if (i < 4) {
					ltRuong [i].GetComponent<SpriteRenderer> ().sprite = imgruongmokhoa;
					ltRuong [i].GetComponent<BaoRuongClock> ().enabled = false;
					ltRuong [i].GetComponent<RuongCS> ().enabled = true;
				}
			}else if (cap == 2) {
				if (i < 8) {
					ltRuong [i].GetComponent<SpriteRenderer> ().sprite = imgruongmokhoa;
					ltRuong [i].GetComponent<BaoRuongClock> ().enabled = false;
					ltRuong [i].GetComponent<RuongCS> ().enabled = true;
				}
			}else if (cap == 3) {
				if (i < ltRuong.Length) {
					ltRuong [i].GetComponent<SpriteRenderer> ().sprite = imgruongmokhoa;
					ltRuong [i].GetComponent<BaoRuongClock> ().enabled = false;
					ltRuong [i].GetComponent<RuongCS> ().enabled = true;
				}
			}
		}
	}
}
