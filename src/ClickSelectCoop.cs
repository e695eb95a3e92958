using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A coop slot, locked until NhaQuanLiChuong sets checkkhoa; a tap on an unlocked empty slot opens
/// the coop dialog.
/// </summary>
public class ClickSelectCoop : MonoBehaviour {
	public int idme;
	public bool checkkhoa;
	public Text TxtYeuCau;
	int idgiaidoan;
	bool khoa;
	Coroutine demkhoa;
	void Start(){
		// Stage 1 means a coop was bought here, so it is rebuilt on load.
		idgiaidoan = ManagerGame.Instance.idGiaidoan [idme];
		if (idgiaidoan == 1) {
			SelectCoop.Instance.loadUpCoop (gameObject, idme);
		}
	}
	void OnMouseDown(){
		if (!EventSystem.current.IsPointerOverGameObject (0) && !khoa) {
			demkhoa = StartCoroutine (demtgkhoa());
		}
	}
	IEnumerator demtgkhoa(){
		yield return new WaitForSeconds (0.2f);
		khoa = true;
	}
	void OnMouseUp(){
		ControllerSound.sound.Sound2(1);
		// khoa set means the press was a hold; the release then only resets it.
		if (!khoa) {
			// Every release stops the timer, so it can't mark the next tap as a hold.
			if (demkhoa != null) {
				StopCoroutine (demkhoa);
			}
			if (!EventSystem.current.IsPointerOverGameObject (0)) {
				if (!checkkhoa) {
					if (!TxtYeuCau.gameObject.activeSelf) {
						TxtYeuCau.gameObject.SetActive (true);
						if (Application.systemLanguage.ToString () == "Vietnamese") {
							TxtYeuCau.text = "Bạn cần nâng cấp nhà quản lí chuồng trước";
						} else {
							TxtYeuCau.text = "Upgrade the coop manager house first";
						}
						StartCoroutine (tatTextHD ());
					}
				} else {
					iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, 0), "time", 0.1f, "easetype", iTween.EaseType.linear));
					StartCoroutine (scaleSmall ());
					if (demkhoa != null) {
						if (idgiaidoan == 0) {
							SelectCoop.Instance.ShowDaiLog (gameObject);
						}
					}
				}
			}
		} else {
			khoa = false;
		}
	}
	IEnumerator tatTextHD(){
		yield return new WaitForSeconds (1f);
		TxtYeuCau.gameObject.SetActive (false);
	}
	IEnumerator scaleSmall(){
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, 0), "time", 0.1f, "easetype", iTween.EaseType.linear));
	}
}
