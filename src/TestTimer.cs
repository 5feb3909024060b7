using UnityEngine;

/// <summary>
/// Counts the seconds of play since the last ad, on an object that lives across scenes;
/// LevelComplete shows an ad once time1 reaches 60 and then resets it.
/// </summary>
public class TestTimer : MonoBehaviour {
	public static float time1;
	public static TestTimer instance;
	
	void Awake () {
		instance = this;
		time1 = 0;
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// deltaTime is scaled, so time paused at a prompt does not count as play.
		time1 += Time.deltaTime;
	}
	
	public void ResetTimer()
	{
		time1 = 0;
	}
}
