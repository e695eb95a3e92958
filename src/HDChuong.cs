/*
 * Help dialogs. Start registers the static Instance, loads each idhd flag from PlayerPrefs (0 when
 * unset) and sets the titles to Vietnamese text on a Vietnamese system. hdBam and hdTatSelect each
 * mark their help as seen, bounce their panel open and clear the camera's khoa flag. Yes hides
 * every panel and sets khoa back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HDChuong : MonoBehaviour {
	public static HDChuong Instance;
	public GameObject dailog;
	public GameObject[] objHd;
	public int[] idhd;
	public Text[] nameDailog;
	void Start(){
		Instance = this;
		for (int i = 0; i < idhd.Length; i++) {
			// The key is hdupdate plus the index; a value of 1 means that help was already shown.
			idhd [i] = PlayerPrefs.GetInt ("hdupdate" + i,0);
		}
		if (Application.systemLanguage.ToString () == "Vietnamese") {
			for (int i = 0; i < nameDailog.Length; i++) {
				nameDailog [i].text = "Trợ giúp";
			}
		}
	}
	public void hdBam(){
		idhd [0] = 1;
		PlayerPrefs.SetInt ("hdupdate"+0, 1);
		objHd [0].SetActive (true);
		iTween.ScaleTo (objHd[0].gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		// khoa is set false now and again 0.3 s later through khoaman(false).
		Singleton<TouchCamera>.Instance.khoa = false;
		StartCoroutine (khoaman (false));
		dailog.SetActive (true);
	}
	public void hdTatSelect(){
		idhd [1] = 1;
		PlayerPrefs.SetInt ("hdupdate"+1, 1);
		objHd [1].SetActive (true);
		iTween.ScaleTo (objHd[1].gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		Singleton<TouchCamera>.Instance.khoa = false;
		StartCoroutine (khoaman (false));
		dailog.SetActive (true);
	}
	IEnumerator khoaman(bool unlock){
		yield return new WaitForSeconds (0.3f);
		if (!unlock) {
			Singleton<TouchCamera>.Instance.khoa = false;
		}
		else if (unlock) {
			Singleton<TouchCamera>.Instance.khoa = true;
		}
	}
	public void Yes(){
		// Yes mirrors the open path: khoa is set true now and again after 0.3 s through
		// khoaman(true).
		Singleton<TouchCamera>.Instance.khoa = true;
		StartCoroutine (khoaman (true));
		for (int i = 0; i < objHd.Length; i++) {
			objHd [i].SetActive (false);
		}
		dailog.SetActive (false);
	}
}
