/*
 * chay shows sprite id, grants exp[id] and destroys the popup after 1 s; both arrays must cover
 * id.
 */
using UnityEngine;

public class EffectThuHoach : MonoBehaviour{
	public int id;
	public Sprite[] imgeffect;
	public SpriteRenderer vatpham;
	public int[] exp;
	public void chay(){
		vatpham.sprite = imgeffect [id];
		ConTrollerExpLv.Instance.addExp (exp [id]);
		Destroy (gameObject,1f);
	}
}
