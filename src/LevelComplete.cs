/*
 * Runs the level-complete screen: on start it reads the finished level from PlayerPrefs, adds the
 * level score plus a random bonus to the saved running total, shows the three figures, sizes every
 * GUITexture from a 1280x800 layout and tweens each element into place. Two delayed calls follow,
 * and one of them may show an ad once TestTimer reaches its threshold. After that, each frame
 * Update passes a click to InputActions, which maps the hit button to a scene load, a share call
 * or a store search.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {
	/// <summary>
	/// NextLevel starts as CurrentLevel+1, and Replay and Home each step it back by one before
	/// using it.
	/// </summary>
	int CurrentLevel, NextLevel;

	public GUITexture NextButton, Title, Board, MGames, Share, LBoard, Achieve, Home, Replay;
	public GUIText ScoreText, TotalScore, BonusScore; 
	int Bonus;
	
	float buildTexPageWidth = 1280;
	float buildTexPageHeight = 800;
		
	void Start()
	{
		DaldaLorAdsManager.Instance.ShowGplus();
		Time.timeScale = 1.0f;
		CurrentLevel = PlayerPrefs.GetInt("Level");
		NextLevel = CurrentLevel+1;
		// Random.Range on ints excludes the upper bound, so the factor is 4 or 5: on level 3 the
		// bonus is 120 or 150.
		Bonus = CurrentLevel*10*Random.Range(4,6);
		// The new total is written back at once, so every run of Start adds the level score and a
		// fresh bonus to the stored total.
		PlayerPrefs.SetInt("TotalScore",(PlayerPrefs.GetInt("TotalScore")+PlayerPrefs.GetInt("LevelScore")+Bonus));
		ScoreText.text = "Level Score  : "+PlayerPrefs.GetInt("LevelScore").ToString();
		TotalScore.text = "Total Score   : "+PlayerPrefs.GetInt("TotalScore").ToString();		
		BonusScore.text = "Bonus           : "+Bonus.ToString();
		// Font size follows screen width: a 1280-pixel-wide screen gives 53.76, which rounds to
		// 54.
		ScoreText.fontSize = Mathf.RoundToInt(Screen.width*0.042f);
		BonusScore.fontSize = Mathf.RoundToInt(Screen.width*0.042f);
		TotalScore.fontSize = Mathf.RoundToInt(Screen.width*0.042f);
		GuiTextureSizer(Board, 844, 433);
		GuiTextureSizer(Title, 676, 97);
		GuiTextureSizer(NextButton, 126, 124.5f);	
		GuiTextureSizer(LBoard, 84, 83);
		GuiTextureSizer(Achieve, 84, 83);
		GuiTextureSizer(MGames, 84, 83);
		GuiTextureSizer(Share, 84, 83);
		GuiTextureSizer(Home, 84, 83);
		GuiTextureSizer(Replay, 84, 83);
		
	// The x and y targets are viewport fractions for GUITexture and GUIText objects; the next
	// button arrives last, with a 0.4 delay against 0.1 to 0.2 for the rest.
	iTween.MoveTo(
		Board.gameObject,
		iTween.Hash (
			"x", 0.2f,
			"y", 0.2f,
			"time", 0.1,
			"delay", 0.1,
			"easetype", "spring")
		);
			
			
	iTween.MoveTo(
		Title.gameObject,
		iTween.Hash (
			"x", 0.25f,
			"y", 0.8f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
		Home.gameObject,
		iTween.Hash (
			"x", 0.205f,
			"y", 0.2f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring")
		);  
		
		
		iTween.MoveTo(
			MGames.gameObject,
			iTween.Hash (
			"x", 0.79f,
			"y", 0.2f,
			"time", 0.1,
			"delay",0.2,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
			Replay.gameObject,
			iTween.Hash (
			"x", 0.35f,
			"y", 0.2f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
			NextButton.gameObject,
			iTween.Hash (
			"x", 0.48f,
			"y", 0.2f,
			"time", 0.1,
			"delay", 0.4,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
		Share.gameObject,
		iTween.Hash (
			"x", 0.65f,
			"y", 0.2f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
		ScoreText.gameObject,
		iTween.Hash (
			"x", 0.3f,
			"y", 0.65f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring")
		);
	
        iTween.MoveTo(
		TotalScore.gameObject,
		iTween.Hash (
			"x", 0.3f,
			"y", 0.43f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring")
		);
        iTween.MoveTo(
        BonusScore.gameObject,
        iTween.Hash (
            "x", 0.3f,
            "y", 0.54f,
            "time", 0.1,
            "delay", 0.2,
            "easetype", "spring")
        );

		                                                                                  
        iTween.MoveTo(
		LBoard.gameObject,
		iTween.Hash (
			"x", 0.05f,
			"y", 0.82f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring" )
		);
		
		iTween.MoveTo(
		Achieve.gameObject,
		iTween.Hash (
			"x", 0.89f,
			"y", 0.82f,
			"time", 0.1,
			"delay", 0.2,
			"easetype", "spring")
		);  
		
		// Both calls are made by method name as a string, so renaming LevelComAd or acchivement
		// stops them without any compile error.
		Invoke("LevelComAd",0.8f);
		Invoke("acchivement",1.0f);
		
	}
	
	void LevelComAd()
	{
		// The ad shows only once TestTimer.time1 has reached 60, and the reset afterwards restarts
		// that count so the next ad needs the full interval again.
		if(TestTimer.time1 >= 60)
		{
		DaldaLorAdsManager.Instance.ShowAppodeal();
		TestTimer.instance.ResetTimer();
		}
	}
	void acchivement()
	{
 }
		

	void Update () 
	{  
	InputActions();			
	}
		
	void InputActions()
	{
	     if(Input.GetMouseButtonDown(0))
        {
            // Each button is tested in its own if against its screen rect in pixels, the same
            // space that Input.mousePosition uses.
            if (NextButton.GetScreenRect().Contains(Input.mousePosition))
			{
				// The next level is saved and the Loading scene is loaded; Loading then reads the
				// static LevelToGo and moves on to LevelSelection.
				Loading.intoGame=true;
				PlayerPrefs.SetInt("Level",NextLevel);
				Loading.LevelToGo ="LevelSelection";
				Application.LoadLevel("Loading");
			}
			
			
			if (Replay.GetScreenRect().Contains(Input.mousePosition))
			{
				// Stepping back gives the level just finished, so finishing level 4 reloads scene
				// Level4.
				NextLevel = NextLevel-1;
				Application.LoadLevel("Level"+NextLevel.ToString());
			}
			
			if (Home.GetScreenRect().Contains(Input.mousePosition))
			{
				NextLevel = NextLevel-1;
                Application.LoadLevel("Menu");
			}
			
			if (Share.GetScreenRect().Contains(Input.mousePosition))
			{
				DaldaLorAdsManager.Instance.Share();
			}
			
			if (MGames.GetScreenRect().Contains(Input.mousePosition))
			{
				Application.OpenURL("market://search?q=pub:Example Studio");
			}
        }
		
	}	
	
		void GuiTextureSizer(GUITexture texture, float textureWidth, float textureHeight )
	{
		// Scales a size given in 1280x800 layout pixels to the current screen on each axis: a
		// width of 84 on a 1920-wide screen becomes 126.
		texture.pixelInset = new Rect(0,0,(Screen.width*(textureWidth/buildTexPageWidth)),(Screen.height*(textureHeight/buildTexPageHeight)));
	}
}
