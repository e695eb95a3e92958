using UnityEngine;

/// <summary>
/// Per-position state of the map (plots, coop and factory slots), kept in PlayerPrefs per map.
/// </summary>
public class ManagerGame : MonoBehaviour {
	public static ManagerGame Instance;
	public string namemap;
	public int nbPos;
	public int[] idGiaidoan;
	public int[] timeStartLuoi;
	public int[] idcayruong;
	public int[] TurnTree;
	public Sprite[] caymam;
	public Sprite[] caytrung;
	public Sprite[] caythuhoach;
	// Wall-clock seconds since 2020-01-01 UTC, so timers go on while the game is closed.
	public int TimeNow {
		get { return (int)(System.DateTime.UtcNow - new System.DateTime (2020, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds; }
	}
	void Awake () {
		Instance = this;
		idGiaidoan = new int[nbPos];
		timeStartLuoi = new int[nbPos];
		idcayruong = new int[nbPos];
		TurnTree = new int[nbPos];
		for (int i = 0; i < nbPos; i++) {
			idGiaidoan [i] = PlayerPrefs.GetInt ("idgiaidoan" + i + namemap);
			timeStartLuoi [i] = PlayerPrefs.GetInt ("timestart" + i + namemap);
			idcayruong [i] = PlayerPrefs.GetInt ("idcayruong" + i + namemap);
			TurnTree [i] = PlayerPrefs.GetInt ("turn" + i + namemap);
		}
	}
	public void LuuTimeNow (int id) {
		timeStartLuoi [id] = TimeNow;
		PlayerPrefs.SetInt ("timestart" + id + namemap, timeStartLuoi [id]);
	}
	/// <summary>
	/// Frees a removed factory: its own position id and its slot id - 1 go back to stage 0.
	/// </summary>
	public void RemotePos (int id) {
		for (int i = id - 1; i <= id; i++) {
			idGiaidoan [i] = 0;
			PlayerPrefs.SetInt ("idgiaidoan" + i + namemap, 0);
			timeStartLuoi [i] = 0;
			PlayerPrefs.SetInt ("timestart" + i + namemap, 0);
		}
	}
}
