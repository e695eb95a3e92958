using UnityEngine;

/// <summary>
/// Hint flags per map (1 = done); objHd[i] is the object of hint i.
/// </summary>
public class HDAllGame : MonoBehaviour {
	public static HDAllGame Instance;
	public int[] idhd;
	public GameObject[] objHd;
	void Awake () {
		Instance = this;
	}
	void Start () {
		for (int i = 0; i < idhd.Length; i++) {
			idhd [i] = PlayerPrefs.GetInt ("hdall" + i + ManagerGame.Instance.namemap);
			// A hint done in an earlier session stays hidden.
			if (idhd [i] != 0) {
				objHd [i].SetActive (false);
			}
		}
	}
	void Tat (int i) {
		idhd [i] = 1;
		PlayerPrefs.SetInt ("hdall" + i + ManagerGame.Instance.namemap, 1);
		objHd [i].SetActive (false);
	}
	public void tathdchoncay () {
		Tat (1);
	}
	public void tathdnangcapquanlichuong () {
		Tat (3);
	}
	public void tathdnangcapnhachinh () {
		Tat (4);
	}
}
