using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's coins on this map; coinStart is what a new game begins with.
/// </summary>
public class CoinAddMinus : MonoBehaviour {
	public static CoinAddMinus coincs;
	public int Coin;
	public int coinStart;
	public Text txtCoin;
	void Awake () {
		coincs = this;
	}
	void Start () {
		Coin = PlayerPrefs.GetInt ("coin" + ManagerGame.Instance.namemap, coinStart);
		txtCoin.text = "" + Coin;
	}
	public void minusCoin (int nb) {
		Coin -= nb;
		PlayerPrefs.SetInt ("coin" + ManagerGame.Instance.namemap, Coin);
		txtCoin.text = "" + Coin;
	}
}
