using UnityEngine;

/// <summary>
/// Keeps whether the level has failed: Controller sets LevelFailed when the shark dies, and GameManager
/// does not complete a failed level. Each level clears it when it starts.
/// </summary>
public class TimeManager : MonoBehaviour {
	public static bool LevelFailed;
	// Use this for initialization
	void Start () {
		LevelFailed = false;
	}
}
