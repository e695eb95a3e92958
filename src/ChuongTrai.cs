using UnityEngine;

/// <summary>
/// A placed coop; objInsMe is its slot, id its position id.
/// </summary>
public class ChuongTrai : MonoBehaviour {
	public GameObject objInsMe;
	public int id;
	public GameObject dailogAn;
	public void ControllerDailogAn (bool bat) {
		dailogAn.SetActive (bat);
	}
}
