// A small replacement for the iTween library: each tween puts the target's scale or position in
// its end place at once.
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType { linear, easeOutBounce }

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}
	public static void ScaleTo (GameObject target, Hashtable args) {
		target.transform.localScale = (Vector3)args ["scale"];
	}
	public static void MoveTo (GameObject target, Hashtable args) {
		target.transform.position = (Vector3)args ["position"];
	}
}
