/*
 * Opens the chests of the first cap buildings in nhakho, taking cap from the sibling HouseKho;
 * with cap 2, nhakho[0] and nhakho[1].
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class NhaChinh : MonoBehaviour {
	public GameObject[] nhakho;
	int cap;
	HouseKho mNhaChinh;
	void Start(){
		mNhaChinh = GetComponent<HouseKho> ();
		checkUnclock ();
	}
	public void checkUnclock(){
		cap = mNhaChinh.cap;
		for (int i = 0; i < nhakho.Length; i++) {
			if (i < cap) {
				nhakho [i].GetComponent<NhaKho> ().UnclockRuong ();
			}
		}
	}
}
