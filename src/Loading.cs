/*
 * Shows a loading screen that cycles four loader images every 0.4 seconds and pulses their alpha,
 * then after one second loads whichever scene another screen stored in the static LevelToGo.
 */
using UnityEngine;

public class Loading : MonoBehaviour 
{
	public GUITexture BG, Loader;
	public Texture[] LoaderImg;	
	private int LoaderIndex, TextIndex;
	public static string LevelToGo = string.Empty;
	
	public Color LoaderColor;
	public float alpha;
	public bool increment;
	public static bool intoGame;
	
	public GUIText TaskText, taskTitle;
	private string TaskRef, TypeText;
	private float TimeGap;
	
	float buildTexPageWidth = 1280;
	float buildTexPageHeight = 800;
	
	
	void Start()
	{
		taskTitle.text=string.Empty;
		alpha = 0.5f;
		// UpdateLoader fires at once and increments before it reads, so the first image shown is
		// LoaderImg[1], and the array needs at least four entries.
		LoaderIndex = 1;
		InvokeRepeating("UpdateLoader",0,0.4f);
		GuiTextureSizer(BG, buildTexPageWidth, buildTexPageHeight);
		GuiTextureSizer(Loader, 260.5f, 27.5f );
		TimeGap = 0;
		TextIndex = 0;
		TaskText.text = string.Empty;
		Invoke ("GoToLevel",1);
	}
	
	void Update () 
	{  
		// Alpha moves by 0.5 per second and changes direction above 1 or below 0.2, so one fade
		// between those bounds takes about 1.6 seconds.
		LoaderColor.a = alpha;
		Loader.color = LoaderColor;
		if(!increment)
		{
			alpha -= 0.5f*Time.deltaTime;
		}
		else
		{
			alpha += 0.5f*Time.deltaTime;
		}
		if(alpha>1)
		{
			increment = false;
		}
		if(alpha<0.2)
		{
			increment = true;
		}
	}
	
	void GuiTextureSizer(GUITexture texture, float textureWidth, float textureHeight )
	{
		texture.pixelInset = new Rect(0,0,(Screen.width*(textureWidth/buildTexPageWidth)),(Screen.height*(textureHeight/buildTexPageHeight)));
	}
	
	void UpdateLoader()
	{
		LoaderIndex++;
		if(LoaderIndex >4)
		{
			LoaderIndex = 1;
		}
		Loader.texture = LoaderImg[LoaderIndex-1];
	}
	
	void GoToLevel()
	{
		// intoGame is cleared here, so the flag the caller set stays true only while this scene
		// waits.
		intoGame = false;
		Application.LoadLevel(LevelToGo);
	}
}
