/*
 * Drives the home menu. Play hides setting1, shows setting2 and bounces chano to pos2, and Back
 * reverses that. A map button picks a scene name from nameMap and loads it after a short delay.
 * Button presses can also play a sound and a brief grow-then-shrink pulse.
 */
using UnityEngine;
using System.Collections;

public class ObjPlayHome : MonoBehaviour {

	public GameObject chano;
	public GameObject setting1,setting2;
	public Transform pos1,pos2;
	public string[] nameMap;
	private string nameload;
	void Start () {
		nameload=nameMap[0];
	
	}
	
	public void ClickPlay(){
		setting1.SetActive(false);
		setting2.SetActive(true);
		iTween.MoveTo(chano.gameObject,iTween.Hash("position",pos2.position,"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
	}
	public void ClickNewGame(){
		// Clears every PlayerPrefs key, then zeroes the level labels through the singleton, which
		// exists only after QuanLiShowLvMap's Start has run.
		PlayerPrefs.DeleteAll ();
		QuanLiShowLvMap.Instance.newgame ();
		ClickPlay ();
	}
	public void ClickMap(int id){
		nameload = nameMap[id];
		ClickStart ();
	}
	public void ClickStart(){
		StartCoroutine (loadScene ());
	}
	IEnumerator loadScene()
	{
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel (nameload);
	}
	public void ClickBack(){
		setting1.SetActive(true);
		setting2.SetActive(false);
		iTween.MoveTo(chano.gameObject,iTween.Hash("position",pos1.position,"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
	}
	public void ScaleSound(GameObject buttonScale){
		ControllerSound.sound.Sound2 (0);
		iTween.ScaleTo(buttonScale.gameObject,iTween.Hash("scale",new Vector3(buttonScale.transform.localScale.x+0.1f, buttonScale.transform.localScale.y+0.1f,0),"time",0.1f,"easetype",iTween.EaseType.linear));
		// After 0.1 s the coroutine subtracts 0.1 from the scale read at that moment, undoing the
		// grow.
		StartCoroutine (MinusScale (buttonScale));
	}
	IEnumerator MinusScale(GameObject buttonScale)
	{
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo(buttonScale.gameObject,iTween.Hash("scale",new Vector3(buttonScale.transform.localScale.x-0.1f, buttonScale.transform.localScale.y-0.1f,0),"time",0.1f,"easetype",iTween.EaseType.linear));

	}
}
