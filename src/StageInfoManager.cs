using UnityEngine;

/// <summary>
/// Singleton that carries the chosen god and level, and the dungeon floors, into the next scene.
/// </summary>
public class StageInfoManager : MonoBehaviour {

	public static StageInfoManager Instance;

	public int godListNum;
	public int godLevelNum;
	public int floorNum;
	public int clearFloorNum;

	void Awake () {
		if (Instance) {
			DestroyImmediate (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
	}
}
