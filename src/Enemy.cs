/*
 * Handles a person the shark can eat. When the Player enters its trigger, it plays a scream chosen
 * by its own tag plus a blood splash, shows +100 on the shared score popup, plays the blood
 * particles and destroys itself 0.1 seconds later. DestroyMe then adds 100 to the level score and
 * counts a finished target for GameManager to compare with the level target.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public ParticleSystem EnemyBlood1;
	public ParticleSystem EnemyBlood2;
	GUIText ScorePop;
	// Use this for initialization
	void Start () {
		// Found by name, so every enemy plays the same particle system.
		EnemyBlood1 = GameObject.Find("BloodParticle").particleSystem;
		ScorePop = GameObject.Find("ScorePop").guiText;
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.rotation.z >= 20)
		{
			transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	void OnTriggerEnter(Collider ColObj)
	{
		if(ColObj.gameObject.tag == "Player")
		{
			if(gameObject.tag == "EnemyMale")
			{
				AudioSource.PlayClipAtPoint(Resources.Load("GuyScream") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				AudioSource.PlayClipAtPoint(Resources.Load("BLOOD SPLASH") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				ScorePop.text = "+100";
			}
			else if(gameObject.tag == "EnemyFeMale")
			{
				AudioSource.PlayClipAtPoint(Resources.Load("GirlScream") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				AudioSource.PlayClipAtPoint(Resources.Load("BLOOD SPLASH") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				ScorePop.text = "+100";
			}
			// The score and target count are applied in DestroyMe, not at the moment of contact.
			Invoke("DestroyMe",0.1f);
			EnemyBlood1.Play();
		}
			
	}
	
	void DestroyMe()
	{
		Destroy(gameObject);
		PlayerPrefs.SetInt("LevelScore",PlayerPrefs.GetInt("LevelScore") + 100);
		GameManager.TargetsFinished ++ ;
	}
}
