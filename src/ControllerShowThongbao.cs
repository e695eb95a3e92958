/*
 * Shows a short localized notice for 1.5 s; a new notice stops the pending hide, so each one gets
 * its full time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short notices: 0 not enough coins, 2 level too low, 3 building at its highest level.
/// </summary>
public class ControllerShowThongbao : Singleton<ControllerShowThongbao> {
	public Text txtThongbao;
	Coroutine dem;
	/// <summary>
	/// Entry 1 is empty in both tables.
	/// </summary>
	string[] txtEn = { "Not enough coins", "", "Your level is too low", "Already at the highest level" };
	string[] txtVi = { "Không đủ vàng", "", "Cấp của bạn chưa đủ", "Đã đạt cấp cao nhất" };
	public void ShowTxt (int id) {
		txtThongbao.text = Application.systemLanguage.ToString () == "Vietnamese" ? txtVi [id] : txtEn [id];
		txtThongbao.gameObject.SetActive (true);
		if (dem != null) {
			StopCoroutine (dem);
		}
		dem = StartCoroutine (tat ());
	}
	IEnumerator tat () {
		yield return new WaitForSeconds (1.5f);
		txtThongbao.gameObject.SetActive (false);
	}
}
