/*
 * Drives the player-controlled shark. Start finds and sizes the HUD textures, resets health and
 * the level score, and schedules either the level-1 help screen or the task popup; both pause the
 * game until InputControll sees a tap that resumes it. Each Update rights the body and turns arrow
 * keys and CrossPlatformInput axes into moves, turns and a timed jump. It also checks health and
 * the death animation for failure and fades the score popup. Collision and trigger callbacks score
 * and push props, take health on bullets, and keep the inWater, onGround and StillInWater flags
 * that pick the swim speed tier.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	public float MoveSpeed;
	public float RotateSpeed;
	private CharacterController Player;
	private Vector3 MoveDir;
	private Vector3 JumpDir;
	public GUIText DebugText;
	public GUIText ScorePop;
	public GUIText TaskText;
	/// <summary>
	/// Static so other scripts can read it. Start resets it to 100 and each bullet hit removes 10,
	/// so ten hits reach 0 and load the fail scene.
	/// </summary>
	public static int Health;
	public bool onGround;
	public bool inWater;
	public bool Jumping;
	public bool isrunning;
	public bool MovingForward;
	public bool MovingBackward;
	public GUITexture HealthBar;
	public GUITexture HealthBarFrame;
	public GUITexture HealthCroc;
	public GUITexture CounterIcon;
	public GUITexture TimerIcon;
	public GUITexture ScoreIcon;
	public GUITexture HelpPop;
	public GUITexture HelpOk;
	public GUITexture TaskPatch;
	public GUITexture TaskClose;
	public GUITexture AttackButtn;
	/// <summary>
	/// Set together with Jumping when a jump starts, and cleared by ResetJump two seconds later.
	/// </summary>
	public static bool Attacking;
	/// <summary>
	/// True while the shark overlaps the water-top trigger. Together with inWater it selects the
	/// speed tier in MoveForward and MoveBackward.
	/// </summary>
	public static bool StillInWater;
	public static bool nearToShore;
	public GameObject SharkBody;
	public GameObject HelpObj;
	/// <summary>
	/// Static and shared with the fading logic in Update. Its alpha is the popup's remaining
	/// visibility, set back to 1 whenever a popup ends or a new score replaces it.
	/// </summary>
	public static Color ScorePopColor;
	//For Buildtextures
	private float buildTexPageWidth = 1280f;
	/// <summary>
	/// With the width above, this is the reference screen size the GUI art was laid out for;
	/// GuiTextureSizer scales every size by the ratio of the real screen to it.
	/// </summary>
	private float buildTexPageHeight = 800f;

	void Start() {
		GameObject.Find("water_plane_top").tag = "WaterTop";
		// This trigger collider is what fires OnTriggerEnter, OnTriggerStay and OnTriggerExit with
		// the WaterTop tag, so the StillInWater flag and the splash sound depend on it.
		GameObject.Find("water_plane_top").AddComponent<MeshCollider>().isTrigger = true;
		RotateSpeed = 40.0f;
		ScorePop = GameObject.Find("ScorePop").guiText;
		ScorePopColor = Color.yellow;
		TaskPatch = GameObject.Find("TaskPatch").guiTexture;
		TaskClose = GameObject.Find("TaskClose").guiTexture;
		TaskText = GameObject.Find("TaskText").guiText;
		SharkBody = GameObject.Find("Armature");

		//Link all Textures 
		HealthBar = GameObject.Find("HealthBarFill").guiTexture;
		GuiTextureSizer(HealthBar,212f,46f);
		
		HealthBarFrame = GameObject.Find("HealthBarFrame").guiTexture;
		GuiTextureSizer(HealthBarFrame,212f,46f);
		
		HealthCroc = GameObject.Find("HealthCroc").guiTexture;
		CounterIcon = GameObject.Find("CounterIcon").guiTexture;
		TimerIcon = GameObject.Find("TimerIcon").guiTexture;
		ScoreIcon = GameObject.Find("ScoreIcon").guiTexture;
		
		//Size all Textures
		GuiTextureSizer(HealthCroc,113f,38f);
		GuiTextureSizer(CounterIcon,61f,38f);
		GuiTextureSizer(TimerIcon,46f,46f);
		GuiTextureSizer(ScoreIcon,46f,46f);
		GuiTextureSizer(TaskClose,46f,46f);
		GuiTextureSizer(TaskPatch,700f,95f);
		
		TaskPatch.enabled = false;
		TaskClose.enabled = false;
		TaskText.text = string.Empty;
		TaskText.transform.position = new Vector3 (TaskPatch.transform.position.x + 0.1f,TaskPatch.transform.position.y + 0.03f, TaskPatch.transform.position.z + 10); 
		// Font sizes follow screen width: a 1920-wide screen gives a task font of 64 (1920 / 30)
		// and a score font of 67 (1920 * 0.035 = 67.2, rounded).
		TaskText.fontSize = Screen.width / 30;
		ScorePop.fontSize = Mathf.RoundToInt(Screen.width * 0.035f);
		// Level 1 shows the help overlay after 2 seconds; other levels show only the task popup
		// after 1 second. Both callbacks set the time scale to 0.
		if(PlayerPrefs.GetInt("Level") == 1)
		{
			HelpPop = GameObject.Find("HelpPop").guiTexture;
			HelpOk = GameObject.Find("HelpOk").guiTexture;
			GuiTextureSizer(HelpPop,842f,433f);
			GuiTextureSizer(HelpOk,144f,64f);
			HelpObj = GameObject.Find("HelpObjects");
			// Kept hidden until WaitForHelp reactivates it.
			HelpObj.gameObject.SetActive(false); 
			Invoke("WaitForHelp",2.0f);
		}
		else 
		{
			Invoke("PauseforTask",1.0f);	
			Debug.Log("Executing Pause For Task");
		}
		
		Health = 100;
		// The per-level score lives in PlayerPrefs so that Enemy and GameManager can add to it and
		// display it.
		PlayerPrefs.SetInt("LevelScore",0);
		Jumping = false;
		isrunning = false;
		MovingForward = false;
		MovingBackward = false;
		Attacking = false;
		AttackButtn = GameObject.Find("AttackButn").guiTexture;
		GuiTextureSizer(AttackButtn,122f,122f);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		MoveSpeed = 8;
	}
	
	void Update() {
		
		//=========================IF SHARK BODY DOES A 90DEG FLIP FIX IT
		if(transform.eulerAngles.z > 3.0f)
		{
			// When roll exceeds 3 degrees, this slerps toward an upright rotation with the same
			// yaw. Slerp clamps its factor to 1, so with Time.time * 0.2 the step grows with play
			// time, and from 5 seconds on the correction completes in one frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,transform.eulerAngles.y,0), Time.time * 0.2f);
		}
		// Same upright correction, applied when pitch has drifted.
		if(transform.eulerAngles.x > 1.0f || transform.eulerAngles.x < -1.0f)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,transform.eulerAngles.y,0), Time.time * 0.2f);
		}
		
		if(transform.rotation.z >= 2)
		{
			transform.localRotation = Quaternion.Euler(0,0,0);
		}
		// The armature is left alone while the jump animation plays, so its tilt is kept mid-jump.
		// Otherwise a pitch of 4 or more is eased back, with a factor that reaches 1 after 50
		// seconds of play.
		if(!animation.IsPlaying("Jump"))
		{
		if(SharkBody.transform.eulerAngles.x >= 4)
		{
			SharkBody.transform.rotation = Quaternion.Slerp(SharkBody.transform.rotation, Quaternion.Euler(0,transform.eulerAngles.y,0), Time.time * 0.02f);
		}
		}
		
		 // MoveDir is rebuilt every frame from the vertical axis, so its sign carries forward or
		 // backward and both MoveForward and MoveBackward translate along it. JumpDir is rebuilt
		 // as twice MoveSpeed along forward.
		 MoveDir = CrossPlatformInput.GetAxis("Vertical") * transform.TransformDirection (Vector3.forward) * MoveSpeed;
		 JumpDir = transform.TransformDirection (Vector3.forward) * 2* MoveSpeed;
		
		
		//======================KEYBOARD INPUTS=============================
		if(Input.GetKey(KeyCode.UpArrow) || CrossPlatformInput.GetAxis("Vertical") > 0.1f)
		{
			// Forward, backward and turning inputs are checked separately, so moving and turning
			// can apply in the same frame. Each Moving flag is cleared in any frame where its
			// input is absent.
			MoveForward();
		}
		else{
			MovingForward = false;
		}
		if(Input.GetKey(KeyCode.DownArrow) || CrossPlatformInput.GetAxis("Vertical") < -0.1f)
		{
			MoveBackward();
		}
		else
		{
			MovingBackward = false;
		}
		if(Input.GetKey(KeyCode.LeftArrow) || CrossPlatformInput.GetAxis("Horizontal") < -0.2f)
		{
			MoveLeft();
		}
		if(Input.GetKey(KeyCode.RightArrow) || CrossPlatformInput.GetAxis("Horizontal") > 0.2f)
		{
			MoveRight();
		}
		// The Jumping guard blocks a second jump until ResetJump clears it two seconds later.
		if(Input.GetKeyDown(KeyCode.Space) && !Jumping)
		{
			Jumping = true;
			Jump();
			Attacking = true;
		}
		
		// The idle animation plays only when no key is held and no jump is in progress.
		if(!Input.anyKey && !animation.IsPlaying("Jump") && !Jumping)
		{
			animation.CrossFade("Slow Swim",0.2f);
		}
		
		//======================MOUSE INPUTS=============================
		if(Input.GetMouseButtonDown(0))
		{
			InputControll(Input.mousePosition);
		}
		// Only touches that begin this frame count. The attack button is ignored while the time
		// scale is 0, so the paused task screen cannot start a jump.
		for (var i = 0; i < Input.touchCount; ++i) {
        	Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began)
			{
				if(AttackButtn.GetScreenRect().Contains(touch.position) && !Jumping && Time.timeScale > 0)
				{
					Jumping = true;
					Jump();
					Attacking = true;	
				}
		//======================ANDROID INPUTS=============================
			}
		}
		
		// Failure is skipped once GameManager has marked the level complete.
		if(Health <= 0 && !GameManager.LevelCompleted){
			TimeManager.LevelFailed = true;
			Application.LoadLevel("LevelFail");
		}
		
		if(animation.IsPlaying("deathcrok")){
			Debug.Log(animation["deathcrok"].normalizedTime);
			// Loads the fail scene once the death animation is more than 90 percent through.
			if(animation["deathcrok"].normalizedTime > 0.9)
			{
				Application.LoadLevel("LevelFail");
			}
		}
		
		//======================UPDATE SCORE POP=======================
		if(ScorePop.text != string.Empty)
		{
			// A non-empty text means a popup is showing, whether set here or by Enemy. It drifts
			// toward the top while its alpha drops by 0.6 per second, so it fades out in about 1.7
			// seconds.
			iTween.MoveTo(ScorePop.gameObject, iTween.Hash("x",0.4,"y",0.9,"time",1.5f,"delay",0.1,"easetype","spring"));
			ScorePopColor.a -= Time.deltaTime * 0.6f;
			ScorePop.color = ScorePopColor;
		}
		// At zero alpha the popup is cleared and returned to its start position, with alpha
		// restored for the next score.
		if(ScorePopColor.a <= 0)
		{
			ScorePop.text = string.Empty;
			ScorePopColor.a = 1;
			ScorePop.transform.position = new Vector2(0.5f,0.4f);
			iTween.Stop(ScorePop.gameObject);
		}
	}
//=======================MOVEMENT CODE================================
	void MoveForward(){
		// MoveDir already includes MoveSpeed, so distance per second is MoveSpeed² / 5 times the
		// input. Full forward input at MoveSpeed 8 gives 8 / 5 * 8 = 12.8 units per second.
		transform.Translate(MoveSpeed/5 * MoveDir * Time.deltaTime, Space.World);
		if(!Jumping)
		{
			// Speed tiers: touching a Water collider gives speed 8 and turn rate 40; inside the
			// water-top trigger gives 7 and 35; otherwise 6 and 30, with the swim animation at 1.5
			// times speed. A new speed takes effect through the next frame's MoveDir.
			if(inWater && !animation.IsPlaying("Jump"))
			{
				animation.CrossFade("Quick Swim",0.5f);
				MoveSpeed = 8;
				RotateSpeed = 40.0f;
			}
			else if(!animation.IsPlaying("Jump") && StillInWater)
			{
				animation.CrossFade("Quick Swim",0.2f);
				animation["Quick Swim"].speed = 1;
				MoveSpeed = 7;
				RotateSpeed = 35.0f;
			}
			else if(!animation.IsPlaying("Jump") && !StillInWater)
			{
				animation.CrossFade("Quick Swim",0.2f);
				animation["Quick Swim"].speed = 1.5f;
				MoveSpeed = 6f;
				RotateSpeed = 30.0f;
			}
		}
		MovingForward = true;
	}
	
	void MoveBackward(){
		// Backward always turns at 30 whatever the tier; the speed tiers match MoveForward.
		RotateSpeed = 30.0f;
		// MoveDir points backward here because the vertical input is negative.
		transform.Translate(MoveSpeed/5 * MoveDir * Time.deltaTime,Space.World);
		if(!Jumping)
		{
			if(inWater && !animation.IsPlaying("Jump"))
			{
				animation.CrossFade("Quick Swim",0.5f);
				MoveSpeed = 8;
			}
			else if(!animation.IsPlaying("Jump") && StillInWater)
			{
				animation.CrossFade("Quick Swim",0.2f);
				animation["Quick Swim"].speed = 1;
				MoveSpeed = 7;
			}
			else if(!animation.IsPlaying("Jump") && !StillInWater)
			{
				animation.CrossFade("Quick Swim",0.2f);
				animation["Quick Swim"].speed = 1.5f;
				MoveSpeed = 6f;
			}
		}
		MovingBackward = true;
	}
	
	void Jump(){
		AudioSource.PlayClipAtPoint(Resources.Load("SHARK JUMP") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
		// The added lift affects only this one Translate, since Update rebuilds JumpDir each
		// frame. With MoveSpeed 8 the step is 4 * (16 forward + 30 up) * deltaTime, which is 1.28
		// forward and 2.4 up at 0.02 seconds per frame.
		JumpDir.y += 30;
		animation.CrossFade("Jump",0.5f);
		animation["Jump"].speed = 0.8f;
		transform.Translate(MoveSpeed/2 * JumpDir * Time.deltaTime,  Space.World);
		// Jumping and Attacking are cleared after 2 seconds of scaled time.
		Invoke("ResetJump",2.0f);
	}
	void MoveLeft(){
		// The turn rate is in degrees per second around the vertical axis.
		transform.Rotate(new Vector3(0,-RotateSpeed * Time.deltaTime,0));
	}
	void MoveRight(){
		transform.Rotate(new Vector3(0,RotateSpeed * Time.deltaTime,0));
	}
	
	void InputControll(Vector2 Pos)
	{
		// The help OK button exists only on level 1. Tapping it while the help popup is active
		// hides the help and task popups and resumes time.
		if(PlayerPrefs.GetInt ("Level") == 1)
		{
			if(HelpOk.GetScreenRect().Contains(Pos) && HelpPop.gameObject.activeInHierarchy)
			{
				HelpObj.gameObject.SetActive(false);
				Time.timeScale = 1; 
				TaskPatch.gameObject.SetActive(false);
				TaskClose.gameObject.SetActive(false);
				TaskText.text = string.Empty;
			}
		}
		// Tapping the task popup dismisses it only while the game is paused. Both branches resume
		// time and clear the text; level 1 also hides the help objects.
		if(TaskPatch.GetScreenRect().Contains(Pos) && TaskPatch.gameObject.activeInHierarchy && Time.timeScale == 0)
		{
			
			if(PlayerPrefs.GetInt("Level") == 1)
			{
				HelpObj.gameObject.SetActive(false);
				Time.timeScale = 1; 
				TaskPatch.gameObject.SetActive(false);
				TaskClose.gameObject.SetActive(false);
				TaskText.text = string.Empty;
			}
			else
			{
				TaskPatch.gameObject.SetActive(false);
				TaskClose.gameObject.SetActive(false);
				Time.timeScale = 1;
				TaskText.text = string.Empty;
				Debug.Log("Level Doest equal to 1");
			}
		}
		
	}
	
	void ResetJump()
	{
		Jumping = false;
		Attacking = false;
		// This zeroing is overwritten by the next Update, which rebuilds JumpDir.
		JumpDir = new Vector3(0,0,0);
		
	}
	void OnCollisionEnter(Collision ObjBody){
		int randomScore;
		// An Objects or Ball prop scores once. It gets a random 10, 20 or 30 (integer Random.Range
		// excludes 4), is knocked along MoveDir with extra lift, and is retagged ObjNoScore so
		// later hits only push it.
		if(ObjBody.gameObject.tag == "Objects")
		{
			// Any popup in progress is stopped and reset before the new score shows.
			iTween.Stop(ScorePop.gameObject);
			ScorePopColor.a = 1;
			ScorePop.text = string.Empty;
			ScorePop.transform.position = new Vector2(0.5f,0.4f);
			//Collision between the objects and the shark
			randomScore = 10 * Random.Range(1,4);
			ScorePop.text = "+" + randomScore.ToString();
			ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y + 10,MoveDir.z) * 50);
			PlayerPrefs.SetInt("LevelScore",PlayerPrefs.GetInt("LevelScore") + randomScore);
			// Cancelling first means only the latest hit's 2.1-second timer clears the popup.
			CancelInvoke("ResetSCorePop");
			Invoke("ResetSCorePop",2.1f);
			ObjBody.gameObject.tag = "ObjNoScore";
			AudioSource.PlayClipAtPoint(Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			
		}
		else if(ObjBody.gameObject.tag == "Ball")
		{
			AudioSource.PlayClipAtPoint(Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			iTween.Stop(ScorePop.gameObject);
			ScorePopColor.a = 1;
			ScorePop.text = string.Empty;
			ScorePop.transform.position = new Vector2(0.5f,0.4f);
			//Collision between the Ball and the shark
			randomScore = 10 * Random.Range(1,4);
			ScorePop.text = "+" + randomScore.ToString();
			// The force scale is a random integer from 50 to 69.
			ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y + 6,MoveDir.z) * Random.Range(50,70));
			PlayerPrefs.SetInt("LevelScore",PlayerPrefs.GetInt("LevelScore") + randomScore);
			CancelInvoke("ResetSCorePop");
			Invoke("ResetSCorePop",2.1f);
			ObjBody.gameObject.tag = "ObjNoScore";
		}
		else if(ObjBody.gameObject.tag == "Bullet")
		{
			//Collision between the Bullet and the shark
			Destroy(ObjBody.gameObject);
			// The bar is resized to a width of 2.12 * Health on the 1280 reference: 212 at full
			// health, matching Start, and 190.8 at 90.
			Health -= 10;
			Debug.Log("Bullet Got hit" + Health);
			GuiTextureSizer(HealthBar,2.12f * Health,46);
		}
		else if(ObjBody.gameObject.tag == "ObjNoScore")
		{
			ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y + 6,MoveDir.z) * Random.Range(50,70));
			AudioSource.PlayClipAtPoint(Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
		}
	}
	void OnCollisionStay(Collision hit){
		//Logic for the water and ground to check the collision and the kke the MoveFoward check if the character is in water
		if(!inWater && hit.gameObject.tag == "Water"){
			// The flags change only when the surface type changes, and each branch sets the other
			// flag false, so at most one of inWater and onGround is true.
			inWater = true;
			onGround = false;
		}
		if(!onGround && hit.gameObject.tag == "Ground"){
			inWater = false;
			onGround = true;
		}
		//To add force to the object so that it will stsrt rolling on the water lane
		if(hit.gameObject.tag == "Objects"){
			// A prop in steady contact gets a small push each physics step, with a random lift of
			// 10 to 14.
			hit.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y+ Random.Range(10,15),MoveDir.z));
			Debug.Log("Force added");
		}
	}
	void OnTriggerStay(Collider Top1){
		// The logic is that the is becomes true if the character is in water so the ground collider wont cause the buggy motion
		if(Top1.gameObject.tag == "WaterTop"){
			// StillInWater stays true while the shark overlaps the water-top trigger, and
			// OnTriggerExit clears it.
			if(!StillInWater)
			{
				StillInWater = true;
				Debug.Log("Still in Water");
			}
		}
	}
	void OnTriggerExit(Collider Top2){
		if(Top2.gameObject.tag == "WaterTop"){
			if(StillInWater)
			{
				StillInWater = false;
				Debug.Log("Oncomplete Ground");
			}
		}
	}
	//=========================Splash sound When the Shark hits the water==================================
	void OnTriggerEnter(Collider Top3){
		if(Top3.gameObject.tag == "WaterTop"){
			// The splash plays only when the shark enters the surface falling faster than 0.9
			// units per second.
			if(rigidbody.velocity.y < -0.9f ){
				AudioSource.PlayClipAtPoint(Resources.Load("SHARK BACK INTO WATER") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			}
		}
	}
	//=========================Wait for help==================================
	void WaitForHelp(){
		// The game is paused after the overlay is shown; InputControll resumes time when OK or the
		// task patch is tapped.
		HelpObj.gameObject.SetActive(true);
		TaskPatch.enabled = true;
		TaskClose.enabled = true;
		TaskText.text = "TASK : Kill " + GameManager.TargetRef + " people";
		Debug.Log("Wait For Help");
		Time.timeScale = 0;
	}
	//=========================Pause for the task navigation==================================
	void PauseforTask()
	{
		TaskPatch.enabled = true;
		TaskClose.enabled = true;
		// The target count comes from GameManager, which copies its LevelTarget into TargetRef in
		// Start.
		TaskText.text = "TASK : Kill " + GameManager.TargetRef + " people";
		Time.timeScale = 0;
		Debug.Log("Pause for Task");
	}
	
	void ResetSCorePop()
	{
		ScorePop.text = string.Empty;
		ScorePop.transform.position = new Vector2(0.5f,0.4f);
	}
	
	void GuiTextureSizer(GUITexture texture, float textureWidth, float textureHeight)
	{
		// Sizes are in screen pixels, measured from the texture's position. A 212 by 46 texture on
		// a 1920 by 1200 screen becomes 318 by 69.
		texture.pixelInset = new Rect(0,0,Screen.width * (textureWidth/buildTexPageWidth) , Screen.height * (textureHeight/buildTexPageHeight)  );
	}
}
