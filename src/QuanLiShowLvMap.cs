/*
 * Reads each map's saved level from PlayerPrefs under "SaveLV" plus key[i] and writes it into the
 * matching Text, leaving the text blank when the value is zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class QuanLiShowLvMap : MonoBehaviour {

	public static QuanLiShowLvMap Instance;
	public Text[] txtShow;
	public string[] key;
	public int[]nb;
	void Awake () {
		for (int i = 0; i < nb.Length; i++) {
			nb[i]=PlayerPrefs.GetInt("SaveLV"+key[i],0);
		}
	}
	// Use this for initialization
	void Start () {
		Instance = this;
		check ();
	}
	public void check(){
		for (int i = 0; i < nb.Length; i++) {
			if(nb[i]>0){
				txtShow[i].text =  "" + nb[i];
			}
			else if(nb[i]==0){
				txtShow[i].text =  "";
			}
		}
	}
	public void newgame()
	{
		for(int i=0;i<nb.Length;i++){
			// Only the in-memory values are reset here, not the stored prefs.
			nb[i]=0;
		}
		check();
	}
}
