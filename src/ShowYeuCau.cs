/*
 * Fills the requirement dialog with its two pictures and a level message in Vietnamese or English,
 * shows it and stops camera panning; BtX hides it and lets panning resume.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Requirement dialog: the building pictured by imgNhaDk must reach level nbcan to open imgnhadcnang.
/// </summary>
public class ShowYeuCau : MonoBehaviour {
	public static ShowYeuCau Instance;
	public int nbcan;
	public Sprite imgNhaDk;
	public Sprite imgnhadcnang;
	public GameObject dailog;
	public Image anhNhaDk;
	public Image anhNhaDcNang;
	public Text txtYeuCau;
	void Awake () {
		Instance = this;
	}
	public void Show () {
		anhNhaDk.sprite = imgNhaDk;
		anhNhaDcNang.sprite = imgnhadcnang;
		if (Application.systemLanguage.ToString () == "Vietnamese") {
			txtYeuCau.text = "Cần nâng cấp lên cấp " + nbcan + " để mở khóa";
		} else {
			txtYeuCau.text = "Upgrade to level " + nbcan + " to unlock";
		}
		dailog.SetActive (true);
		// TouchCamera pans only while khoa is true, so drags over the open dialog leave the view
		// still.
		Singleton<TouchCamera>.Instance.khoa = false;
	}
	public void BtX () {
		dailog.SetActive (false);
		Singleton<TouchCamera>.Instance.khoa = true;
	}
}
