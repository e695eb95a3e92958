using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A clock over a plot or factory: shows the time left for about 2 s, counting down.
/// </summary>
public class DongHoAllGame : MonoBehaviour {
	public Text txtTime;
	Coroutine dem;
	public void Dem (int time) {
		gameObject.SetActive (true);
		if (dem != null) {
			StopCoroutine (dem);
		}
		dem = StartCoroutine (chay (time));
	}
	IEnumerator chay (int time) {
		for (int i = 0; i < 2; i++) {
			txtTime.text = time / 60 + ":" + (time % 60).ToString ("00");
			yield return new WaitForSeconds (1);
			time--;
		}
		gameObject.SetActive (false);
	}
}
