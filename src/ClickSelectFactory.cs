/*
 * Click handler for a factory slot, where a short press (under 0.2 s) counts as a tap. Below the
 * required level, a tap shows a requirement message. Once ConTrollerExpLv.number[0] reaches lvcan,
 * a tap pulses the scale and, in stage 0, opens the SelectFactory dialog for this slot. On Start
 * it reads the slot's stage from ManagerGame and, if it is 1, hands this object to
 * SelectFactory.loadUpFactory.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickSelectFactory : MonoBehaviour {
	public int idme;
	public int idNhaMay;
	public int lvcan;
	public int idgiaidoan;
	bool khoa;
	Coroutine demkhoa;
	GameObject NhaMay;
	public bool checkkhoa;
	public Text TxtYeuCau;
	ConTrollerExpLv mLv;
	void Start(){
		mLv = ConTrollerExpLv.Instance;
		idgiaidoan = ManagerGame.Instance.idGiaidoan [idme];
		if (idgiaidoan == 1) {
			SelectFactory.Instance.loadUpFactory (gameObject, idme);
		}
	}
	void OnMouseDown(){
		if (!EventSystem.current.IsPointerOverGameObject (0) && !khoa)
		{
			demkhoa = StartCoroutine (demtgkhoa());
		}
	}
	IEnumerator demtgkhoa(){
		yield return new WaitForSeconds (0.2f);
		khoa = true;
	}
	void OnMouseUp(){
        ControllerSound.sound.Sound2(1);
		// khoa set means the press was a hold (over 0.2 s); release then only resets it.
		if (!khoa) {
			// Every release stops the timer, so it can't mark the next tap as a hold.
			if (demkhoa != null) {
				StopCoroutine (demkhoa);
			}
			if(!EventSystem.current.IsPointerOverGameObject(0)){
				// checkkhoa latches once the level is reached and nothing in this class clears it,
				// so later taps skip the message.
				if (mLv.number [0] >= lvcan) {
					checkkhoa = true;
				}
				if (!checkkhoa ) {
					// While the message is visible, further taps don't restart it; tatTextHD hides
					// it after 1 s.
					if (!TxtYeuCau.gameObject.activeSelf) {
						TxtYeuCau.gameObject.SetActive (true);
						// Any system language other than Vietnamese gets the English text.
						if (Application.systemLanguage.ToString () != "Vietnamese") {
							TxtYeuCau.text = "You need to reach the level :"+lvcan;
						}
						else if (Application.systemLanguage.ToString () == "Vietnamese") {
							TxtYeuCau.text = "Bạn cần đạt cấp :"+lvcan;
						}
						StartCoroutine (tatTextHD ());
					}
				} else if(checkkhoa){
					iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, 0), "time", 0.1f, "easetype", iTween.EaseType.linear));
					StartCoroutine (scaleSmall ());
					// Only a press started on this object opens the dialog.
					if (demkhoa != null) {
						// Only stage 0 opens the dialog; a slot in stage 1 just pulses.
						if (idgiaidoan == 0) {
							SelectFactory.Instance.ShowDaiLog (gameObject);
						}
					}
				}
			}
		} else if (khoa) {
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
