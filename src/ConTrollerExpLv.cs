using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// number[0] is the level, number[1] the experience; level * 10 exp reaches the next level.
/// </summary>
public class ConTrollerExpLv : MonoBehaviour {
	public static ConTrollerExpLv Instance;
	public int[] number = new int[2];
	public Text txtLv;
	void Awake () {
		Instance = this;
	}
	void Start () {
		// "SaveLV" + map is also read by the menu's QuanLiShowLvMap.
		number [0] = PlayerPrefs.GetInt ("SaveLV" + ManagerGame.Instance.namemap, 1);
		number [1] = PlayerPrefs.GetInt ("exp" + ManagerGame.Instance.namemap);
		txtLv.text = "" + number [0];
	}
	public void addExp (int nb) {
		number [1] += nb;
		while (number [1] >= number [0] * 10) {
			number [1] -= number [0] * 10;
			number [0]++;
		}
		PlayerPrefs.SetInt ("SaveLV" + ManagerGame.Instance.namemap, number [0]);
		PlayerPrefs.SetInt ("exp" + ManagerGame.Instance.namemap, number [1]);
		txtLv.text = "" + number [0];
	}
}
