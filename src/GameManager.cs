/*
 * Runs the level's progress. Start publishes the target count and the level number parsed from the
 * scene name, resets counters and the time scale, and lays out the finish-screen art. The first
 * time the finished-target count reaches the target, Update plays a sound and schedules
 * FinishLevel, which pauses, unlocks the next level and loads the completion or win scene. Tapping
 * Next after completion does the same unlock and scene load early.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public GUIText ScoreHUD;
	public GUIText CounterText;
	public GUITexture CongratsBoard;
	public GUITexture NextButton;
	public GUITexture Share;
	public int LevelTarget;
	public int CurrentLevel;
	public GameObject WishBoard;
	public GameObject Controlls;
	/// <summary>
	/// Static so Enemy can increment it; Start resets it to 0.
	/// </summary>
	public static int TargetsFinished;
	public static int TargetRef;
	/// <summary>
	/// Set once when the target is met. Controller checks it so zero health does not fail a
	/// completed level, and it stops the completion block from running twice.
	/// </summary>
	public static bool LevelCompleted;
	public AudioClip CongratsSound;
	public AudioSource audiosource;
	//For Buildtextures
	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 800f;
	// Use this for initialization
	void Start () {
		TargetRef = LevelTarget;
		DaldaLorAdsManager.Instance.HideGplus();
		CounterText = GameObject.Find("CounterText").guiText;
		// Restores normal time, since FinishLevel loads the next scene with the time scale left at
		// 0.
		Time.timeScale = 1;
		WishBoard.gameObject.SetActive(false);
		TargetsFinished = 0;
		LevelCompleted = false;
		AssignCurrentLevel();
		// Controller reads this key to decide whether to show the level-1 help.
		PlayerPrefs.SetInt("Level",CurrentLevel);
		Controlls = GameObject.Find("Controlls");
		
		GuiTextureSizer(CongratsBoard,852f,606f);
		GuiTextureSizer(NextButton,84f,83f);
		ScoreHUD = GameObject.Find("ScoreHUD").guiText;
		GuiTextureSizer(Share,84f,83f);
		
		ScoreHUD.fontSize = Mathf.RoundToInt(Screen.width * 0.02f);
		CounterText.fontSize = Mathf.RoundToInt(Screen.width * 0.02f);
		
		CongratsBoard.transform.position = new Vector3(0.2f,0.15f,0);
		NextButton.transform.position = new Vector3(0.65f,0.2f,1);
		Share.transform.position = new Vector3(0.4f,0.2f,1);
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		ScoreHUD.text = PlayerPrefs.GetInt("LevelScore").ToString();
		// Completion is skipped if TimeManager has already flagged a failure.
		if(TargetsFinished >= LevelTarget && !TimeManager.LevelFailed && !LevelCompleted)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Congrats") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

			Invoke("FinishLevel",1f);
			LevelCompleted = true;
			Debug.Log("Level Complete");
			GameObject.Find("HealthBarObjs").SetActive(false);
			
		}
		
		InputActions();
		
	}
	
	void InputActions()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(NextButton.GetScreenRect().Contains(Input.mousePosition) && LevelCompleted)
			{
				// Next can come before FinishLevel runs, so the next level is unlocked here too.
				if(CurrentLevel + 1 > PlayerPrefs.GetInt("LevelsUnlocked"))
				{
					PlayerPrefs.SetInt("LevelsUnlocked",CurrentLevel + 1);
				}
				// Level 15 leads to the win scene; any other level leads to the completion scene.
				if(CurrentLevel != 15)
				{
					Time.timeScale = 1;
					Application.LoadLevel("LevelComplete");
				}
				else
				{
					Time.timeScale = 1;
					Application.LoadLevel("GameWin");
				}
			}
		}
	}
	
	void AssignCurrentLevel()
	{
		// Parses the scene name from its sixth character on, so a scene named Level12 gives 12. A
		// non-numeric tail makes int.Parse throw.
		CurrentLevel = int.Parse(Application.loadedLevelName.Substring(5));
		Debug.Log("Curr Level Is _" + CurrentLevel);
	}
	
	void FinishLevel()
	{
		Time.timeScale = 0;
		Controlls.gameObject.SetActive(false);
		// LevelsUnlocked only ever rises: finishing level 3 when 5 is stored leaves 5.
		if(CurrentLevel + 1 > PlayerPrefs.GetInt("LevelsUnlocked"))
		{
			PlayerPrefs.SetInt("LevelsUnlocked",CurrentLevel + 1);
		}
		
		if(CurrentLevel != 15)
		{
			Application.LoadLevel("LevelComplete");
		}
		else
		{
			Application.LoadLevel("GameWin");
		}
		
			
	}
	
	void OnGUI(){
		// Shows progress such as 3/10.
		CounterText.text = TargetsFinished.ToString() + "/" + LevelTarget.ToString();
	}
	void GuiTextureSizer(GUITexture texture, float textureWidth, float textureHeight)
	{
		texture.pixelInset = new Rect(0,0,Screen.width * (textureWidth/buildTexPageWidth) , Screen.height * (textureHeight/buildTexPageHeight)  );
	}
}
