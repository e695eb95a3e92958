using UnityEngine;

/// <summary>
/// Base for scene-wide behaviours: Instance is the live T, set when it wakes.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	public static T Instance;
	protected virtual void Awake () {
		Instance = this as T;
	}
}
