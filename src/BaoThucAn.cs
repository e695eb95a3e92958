/*
 * A draggable food bag whose count comes from the shop's idthucan array when it is enabled.
 * Dragging it over a matching animal in stage 1 feeds that animal and spends one unit. Each
 * release, and running out, sends the bag back to where the drag began. During a drag the camera's
 * khoa flag is cleared and the pen's eat dialog is shown, and both are restored afterwards. Each
 * feed writes the new count to the shop array and to PlayerPrefs under a key built from id and the
 * map name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BaoThucAn : MonoBehaviour {
	public Text txtShow;
	public int id;
	public int soluong;
	ControllerShop mshop;
	ManagerGame mManager;
	Vector2 offset;
	Vector3 PosStart;
	Collider2D mbox;
	public Sprite[] imgMe;
	SpriteRenderer mspr;
	bool dragging;
	TouchCamera mcam;
	public GameObject Chuong;
	public GameObject effect;
    ChuongTrai mchuong;
	void OnEnable(){
        mshop = ControllerShop.Instance;
        mManager = ManagerGame.Instance;
		mbox = GetComponent<Collider2D>();
		mspr = GetComponent<SpriteRenderer>();
        mchuong = Chuong.GetComponent<ChuongTrai>();
        soluong = mshop.idthucan[id];
        mcam = Singleton<TouchCamera>.Instance;
		XetSoLuong();
	}
	/// <summary>
	/// Shows the count. At zero or below it swaps to the second sprite and disables the collider,
	/// so the bag can't be picked up.
	/// </summary>
	public void XetSoLuong(){
		txtShow.text = "" + soluong;
		if (soluong > 0) {
			mspr.sprite = imgMe [0];
			mbox.enabled = true;
		} else if (soluong <= 0) {
			mspr.sprite = imgMe [1];
			mbox.enabled = false;
		}
	}
	void OnMouseDown(){
		if (!EventSystem.current.IsPointerOverGameObject (0) && mbox.enabled) {
			mcam.khoa = false;
			PosStart = transform.position;
			// offset keeps the grab point under the pointer, so the bag doesn't jump to centre on
			// the cursor.
			offset = transform.position - Camera.main.ScreenToWorldPoint (Input.mousePosition);
			dragging = true;
			mchuong.ControllerDailogAn (true);
		}
	}
	void OnMouseDrag(){
		if(dragging){
			Vector2 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			transform.position = point + offset;
		}
	}
	void OnMouseUp(){
		if (dragging) {
			mcam.khoa = true;
			// The collider stays off for the 0.3 s return move, and trabox turns it back on, so
			// the bag can't be grabbed or feed while moving back.
			mbox.enabled = false;
			dragging = false;
			iTween.MoveTo (gameObject, iTween.Hash ("position", PosStart, "time", 0.3f, "easetype", iTween.EaseType.linear));
			StartCoroutine (trabox ());
			mchuong.ControllerDailogAn (false);
		}
	}
	IEnumerator trabox(){
		yield return new WaitForSeconds (0.3f);
		mbox.enabled = true;
	}

	/// <summary>
	/// Runs when the count reaches zero during a drag. Unlike OnMouseUp it never re-enables the
	/// collider, so the empty bag stays unpickable. Clearing dragging makes the later release do
	/// nothing, and the dialog closes after the 0.3 s return.
	/// </summary>
	void hethan(){
		mbox.enabled = false;
		dragging = false;
		iTween.MoveTo (gameObject, iTween.Hash ("position", PosStart, "time", 0.3f, "easetype", iTween.EaseType.linear));
		mcam.khoa = true;
		StartCoroutine (tatDailogAn());
	}
	IEnumerator tatDailogAn(){
		yield return new WaitForSeconds (0.3f);

		mchuong.ControllerDailogAn (false);
	}
	void OnTriggerEnter2D(Collider2D other){
		// Feeds only an object tagged convat whose ConVat food id equals this bag's id and whose
		// idgiaidoan is 1.
		if (other.gameObject.tag == "convat" && other.gameObject.GetComponent<ConVat> ().idthucan == id && other.gameObject.GetComponent<ConVat>().idgiaidoan== 1) {
            Instantiate(effect, other.transform.position, Quaternion.identity);
            other.gameObject.GetComponent<ConVat>().DcAn();
            if (soluong>0){
				soluong--;
			}
			mshop.idthucan [id] = soluong;
			PlayerPrefs.SetInt ("thucan" + id + mManager.namemap, soluong);
			XetSoLuong ();
			if (soluong <= 0) {
				hethan ();
			}
		}
	}
}
