/*
 * Holds the map's stored goods and feed counts, loaded from PlayerPrefs keys ending in the map
 * name, and shows them in a dialog. Show and BtX open and close it, setting TouchCamera's khoa to
 * false and back to true; SelectTree.AddMinus changes nbShop directly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Storage: goods (nbShop) and feed (idthucan) counts per map, and the dialog listing them.
/// </summary>
public class ControllerShop : MonoBehaviour {
	public static ControllerShop Instance;
	public int[] nbShop;
	public int[] idthucan;
	public GameObject dailog;
	public Text[] txtNbShop;
	public Text[] txtThucAn;
	void Awake () {
		Instance = this;
		string namemap = ManagerGame.Instance.namemap;
		// The arrays come already sized from the scene; keys look like "nbshop0map1".
		for (int i = 0; i < nbShop.Length; i++) {
			nbShop [i] = PlayerPrefs.GetInt ("nbshop" + i + namemap);
		}
		for (int i = 0; i < idthucan.Length; i++) {
			idthucan [i] = PlayerPrefs.GetInt ("thucan" + i + namemap);
		}
	}
	public void Show () {
		for (int i = 0; i < txtNbShop.Length; i++) {
			txtNbShop [i].text = "" + nbShop [i];
		}
		for (int i = 0; i < txtThucAn.Length; i++) {
			txtThucAn [i].text = "" + idthucan [i];
		}
		dailog.SetActive (true);
		Singleton<TouchCamera>.Instance.khoa = false;
	}
	public void BtX () {
		dailog.SetActive (false);
		Singleton<TouchCamera>.Instance.khoa = true;
	}
}
