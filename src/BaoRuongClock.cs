/*
 * Tells a tap from a hold on this object. A press starts a 0.2 s timer, and a release before it
 * fires counts as a tap. The tap pulses the scale, then fills the shared ShowYeuCau panel with
 * this object's values and shows it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class BaoRuongClock : MonoBehaviour {
	bool checkClick;
	Coroutine stopdem;
	public int nbcapcan;
	public Sprite imgItmeUp;
	public SpriteRenderer imgCanNang;
	ShowYeuCau myeucau;
	void Start(){
		myeucau = ShowYeuCau.Instance;	
	}
	void OnMouseDown(){
		// A press over UI, or while a hold is still flagged, starts no timer.
		if (!EventSystem.current.IsPointerOverGameObject (0) && !checkClick && GetComponent<BaoRuongClock>().enabled)
		{
			stopdem = StartCoroutine (chaydem());
		}
	}
	IEnumerator chaydem(){
		yield return new WaitForSeconds (0.2f);
		checkClick = true;
	}

	void OnMouseUp(){
		if (!checkClick && GetComponent<BaoRuongClock>().enabled) {
			if (stopdem != null) {
				StopCoroutine (stopdem);
			}
			if(!EventSystem.current.IsPointerOverGameObject(0)){
				iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, 0), "time", 0.1f, "easetype", iTween.EaseType.linear));
				StartCoroutine (ScaleDown ());
			}
		}
		else if (checkClick) {
			// A release after a hold only clears the flag, so the next press is judged afresh.
			checkClick = false;
		}
	}

	IEnumerator ScaleDown(){
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, 0), "time", 0.1f, "easetype", iTween.EaseType.linear));
		// The panel is filled only after the 0.1 s grow, at the moment the shrink starts.
		myeucau.nbcan = nbcapcan;
		myeucau.imgNhaDk = imgCanNang.sprite;
		myeucau.imgnhadcnang = imgItmeUp;
		myeucau.Show ();
	}
}
