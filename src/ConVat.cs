using UnityEngine;

/// <summary>
/// An animal; idgiaidoan 1 hungry, 2 fed; imgMe[0] hungry, imgMe[1] fed.
/// </summary>
public class ConVat : MonoBehaviour {
	public Sprite[] imgMe;
	public int idthucan;
	public int idgiaidoan = 1;
	public void DcAn () {
		idgiaidoan = 2;
		GetComponent<SpriteRenderer> ().sprite = imgMe [1];
	}
}
