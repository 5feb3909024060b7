/*
 * Runs the level-failed screen: it sizes its five GUITextures from a 1280x800 layout, tweens them
 * into place, requests a level-fail ad after 0.1 seconds, and then each frame sends clicks to
 * retry, home or a store search.
 */
using UnityEngine;

public class LevelFail : MonoBehaviour {
	
	public GUITexture Title, Board, RetryButton, Mgames, Home;
	
	float buildTexPageWidth = 1280;
	float buildTexPageHeight = 800;
		
	
	void Start ()
	{
		DaldaLorAdsManager.Instance.ShowGplus();
		GuiTextureSizer(Board, 844, 433);
		GuiTextureSizer(Title, 491, 95);
		GuiTextureSizer(RetryButton, 126, 124.5f);	
		GuiTextureSizer(Mgames, 84, 83);
		GuiTextureSizer(Home, 84, 83);
		
		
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
			"x", 0.32f,
			"y", 0.8f,
			"time", 0.1,
			"delay", 0.1,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
		Mgames.gameObject,
		iTween.Hash (
			"x", 0.75f,
			"y", 0.32f,
			"time", 0.1,
			"delay", 0.1,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
		Home.gameObject,
		iTween.Hash (
			"x", 0.25f,
			"y", 0.32f,
			"time", 0.1,
			"delay", 0.1,
			"easetype", "spring")
		);
		
		
		iTween.MoveTo(
			RetryButton.gameObject,
			iTween.Hash (
			"x", 0.48f,
			"y", 0.35f,
			"time", 0.1,
			"delay", 0.4,
			"easetype", "spring")
		);
		// The method is invoked by name, so LevelFailAd must keep this exact spelling.
		Invoke("LevelFailAd",0.1f);
	
	}
	
	void LevelFailAd()
	{
		DaldaLorAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
	}
	void Update () 
	{  
	InputActions();
	}
	
	void InputActions()
	{
	     if(Input.GetMouseButtonDown(0))
        {
            if (RetryButton.GetScreenRect().Contains(Input.mousePosition))
			{
				// Retry builds the scene name from the saved level, so a saved level of 7 loads
				// scene Level7, and a scene with that name must exist.
				Application.LoadLevel("Level"+PlayerPrefs.GetInt("Level").ToString());
			}
			
			if (Home.GetScreenRect().Contains(Input.mousePosition))
			{
				Application.LoadLevel("Menu");
			}
			
			if (Mgames.GetScreenRect().Contains(Input.mousePosition))
			{
				Application.OpenURL("market://search?q=pub:Example Studio");
			}
			
        }
		
	}	
	void GuiTextureSizer(GUITexture texture, float textureWidth, float textureHeight )
	{
		// This uses the same scaling as the other screens: a height of 95 stays 95 on an 800-high
		// screen and becomes 142.5 on a 1200-high screen.
		texture.pixelInset = new Rect(0,0,(Screen.width*(textureWidth/buildTexPageWidth)),(Screen.height*(textureHeight/buildTexPageHeight)));
	}
	
}
