using UnityEngine;

/// <summary>
/// On the main camera: while khoa is true a held drag pans the view, keeping the pressed world
/// point under the finger.
/// </summary>
public class TouchCamera : Singleton<TouchCamera> {
	public bool khoa = true;
	Vector3 last;
	bool keo;
	void Update () {
		if (khoa && Input.GetMouseButton (0)) {
			if (keo) {
				transform.position = transform.position + (Camera.main.ScreenToWorldPoint (last) - Camera.main.ScreenToWorldPoint (Input.mousePosition));
			}
			last = Input.mousePosition;
			keo = true;
		} else {
			keo = false;
		}
	}
}
