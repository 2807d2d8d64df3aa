/*
 * Runs the player's turret HUD and shooting: each GUI pass draws score, crosshair and health bar,
 * or the pause or game-over screen, and reads mouse or touch on the fire button to call
 * BulletFire. BulletFire spends one of 30 rounds, reloads when empty, then OnColliderHit casts a
 * ray from the main camera's centre into the public hit field. The per-tag handlers read that
 * field to spawn effects, add score and destroy targets. Static isPause and isSnipper are shared
 * with other code, and m_LastFrameShot links BulletFire to LateUpdate's muzzle flash.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))] 

[System.Serializable]
public class GameManager : MonoBehaviour
{
	// PUBLIC
	public GameObject	prefebFireEffect;
	public GameObject	prefebTerrain;
	public GameObject 	metal;
	public GameObject 	smoke;
	public GameObject 	bloodSplash;
	public GameObject 	wood;
	public GameObject 	gunFireFlamePos;
	public GameObject 	gunFireFlame;
	public GameObject 	Regdoll;
	public GameObject 	LauncherRegdoll;
	public GameObject 	bloodEffect;
	public GameObject 	dust;
	public GameObject 	GunMachine;
	private GameObject fireEffect;
	public GameObject heliAudio;
	public GameObject explosion;
	
	public AudioClip 	ReloadSound;
	public AudioClip 	FireSound;
	public AudioClip 	playerBurstSound;
	public AudioClip 	metalSound;
	public AudioClip 	concreteSound;
	public AudioClip 	shellSound;
	public AudioClip 	heliHitSound;
	public AudioClip 	woodSound;
	
	public AudioClip	circleBackSound;
	public AudioClip	ctAffirmSound;
	public AudioClip	allQuietSound;
	public AudioClip	anyoneSeeAnythingSound;
	public AudioClip	nothingHappeningOverHereSound;
	public AudioClip	ctEnemysSound;
	public AudioClip	theresTooManyOfThemSound;
	public AudioClip	ctInposSound;
	public AudioClip	hit1EnemyDownSound;
	public AudioClip	hit2GoodShotCommanderSound;
	public AudioClip	hit3WellDoneSound;
	public AudioClip	hit4TheActionsHereSound;
	public AudioClip	hit5TheyWontGetAwaySound;
	public AudioClip	powerThirtydownOhManSound;
	public AudioClip	powerDownFityFireassisSound;
	public AudioClip	powerDownSeventySound;
	public AudioClip	powerDownNintyblowSound;
	public AudioClip	buttonclick;
	
	public AudioClip	explosionSound;
	// private
	private Vector2 touchDeltaPosition;
	/// <summary>
	/// Rounds left in the current burst: BulletFire takes one per shot and ReloadWeapon refills it
	/// to 30.
	/// </summary>
	private int playerGunBurst=30;
	/// <summary>
	/// Whole-second time until which BulletFire and the scope toggle are blocked; ReloadWeapon
	/// truncates Time.time + 4 into it.
	/// </summary>
	private int timeReload =0;
	/// <summary>
	/// Whole-second time before which the empty-gun sound can't repeat, so it plays at most about
	/// once a second.
	/// </summary>
	private int DFireTime=0;
	/// <summary>
	/// BulletFire fires only while this is at least 0, and ReloadWeapon runs only while it is above
	/// 0.
	/// </summary>
	private int countReload=90;
	public int[] enemyPower;
	/// <summary>
	/// While MAX_HEALTH still equals this value, DrawGamePlayGUI sizes the health bar from
	/// currentHealth instead of MAX_HEALTH.
	/// </summary>
	private int INITIAL_HEALTH=1000;
	/// <summary>
	/// Written by OnColliderHit's raycast and read by every hit handler, so those handlers are
	/// valid only right after a successful Physics.Raycast.
	/// </summary>
	public RaycastHit hit;
	
	[System.NonSerialized]
	public static bool isSnipper=false;
	
	/// <summary>
	/// Start reads Screen again, and nearly all GUI rects scale from these two values, mostly from
	/// SH so the layout keeps its proportions on any aspect ratio.
	/// </summary>
	private float SW = Screen.width, SH = Screen.height;
	public GUISkin guiSkin;
	private Texture texsnipperPointer;
	private Texture texPause;
	private Texture texFire;
	private Texture texSnipper;
	private Texture targetPointer;
	private Texture healthBarBG;
	private Texture healthBarFG;
	private Texture texResume;
	private Texture texRestart;
	private Texture texMenu;
	private Texture texBG;
	private Texture pauseTex;
	private Texture gameoverTex;
	[System.NonSerialized]
	public static bool isPause=false;
	private float healthBarFGMaxWidth;
	/// <summary>
	/// Drives the death check in OnGUI: at 0 or below the game-over screen replaces play.
	/// </summary>
	private float currentHealth;
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;
	public int WEAPON_GUN = 1;
	public int SelWeapon = 1; 
	private Rect rectFire;
	private bool isReloadSec =false;
	private bool istexFire=true;
	private int score;
	private int bestScore;
	private bool isAdsPause=true;
	
	private bool isHealthFirstSoundPlay;
	private bool isHealthSecondSoundPlay;
	private bool isHealthThirdSoundPlay;
	private bool isHealthForthSoundPlay;
	/// <summary>
	/// Set false when a touch lands on the fire button, so that GUI pass draws the larger pressed
	/// image; the same pass resets it to true.
	/// </summary>
	private bool isFireButtonTexture;
	
	[System.NonSerialized]
	public static int MAX_HEALTH=1000;
	
	public CharacterController character;
	public Renderer muzzleFlash;
	private int m_LastFrameShot = -10;
	public int health = 500;
	public Headbobber script;
	public bool isDeathAds=false;
	/// <summary>
	/// One hit counter shared by every object tagged HeliEnmies, not kept per helicopter.
	/// </summary>
	public int heliEnemyHealth=0;
	/// <summary>
	/// Keeps SmokeEffct from being scheduled more than once.
	/// </summary>
	private bool isEffectStart = false;
	public GameObject smokeEffect;
	public GameObject heiSmokeEffect;
	public HZInterstitialAd SHZInterstitialAd;
	public Rigidbody GOPos;
	public bool useGravity=false;
	void Start () {
		
		// The enemy bullet sound is muted for the first 2 seconds; Enemysound unmutes it. The
		// named object must exist in the scene.
		GameObject.Find("Enemybulletsound").audio.mute = true;
		Invoke("Enemysound", 2f);
		// The six radio lines play in order, 5 s apart.
		Invoke("PlayFirstVoiceSound", 5f);
		Invoke("PlaySeconVoiceSound", 10f);
		Invoke("PlayThirdVoiceSound", 15f);
		Invoke("PlayForthVoiceSound", 20f);
		Invoke("PlayFithVoiceSound", 25f);
		Invoke("PlaySixthVoiceSound", 30f);
		this.muzzleFlash.enabled = false;
		SW = Screen.width;
		SH = Screen.height;
		
		// Input.mousePosition and touch positions count y from the bottom, while GUI rects count
		// from the top, so this y is mirrored. With SH 720 it spans 72 to 227.5 from the bottom,
		// close to the drawn button at 504 to 659.5 from the top (60.5 to 216 from the bottom).
		rectFire=new Rect (SW-SH*0.237f,SH-SH*0.900f,SH*0.216f,SH*0.216f);
		
		loadResources();
		isAdsPause=true;		
		// GetInt gives 0 when no best score has been saved yet.
		bestScore = PlayerPrefs.GetInt("bestScore");
		healthBarFGMaxWidth = healthBarFG.width;
		// With SH 720, btnHealthWidth is 239, so the first bar is 102 / 100 × 239 / 1.23 ≈ 198
		// pixels wide.
		currentHealth=100+2;
		// MAX_HEALTH is static and outlives a level reload, so it is reset here to put the health
		// bar back in its first branch.
		MAX_HEALTH = INITIAL_HEALTH;
		btnHealthWidth = (int)(SH * 0.332f);
		btnHealthHeight = (int)(SH * 0.043f);
		btnHealthX = (int)(SH * 0.020f);
		btnHealthY = (int)(SH * 0.020f);
		// The skin must have at least three custom styles, or these index lookups throw.
		guiSkin.customStyles[0].fontSize=(int)(SH * 0.032f);
		guiSkin.customStyles[1].fontSize=(int)(SH * 0.052f);
		guiSkin.customStyles[2].fontSize=(int)(SW * 0.020f);
		isPause = false;
		// Only the stored string "False" mutes; a missing key gives an empty string, which goes to
		// the else branch and is saved as "True".
		if(PlayerPrefs.GetString("SoundOn") == "False"){
			AudioListener.volume = 0;
		}else{
			PlayerPrefs.SetString("SoundOn", "True");
			AudioListener.volume = 1;
		}
	}

	

	void Enemysound()
	{
		GameObject.Find("Enemybulletsound").audio.mute = false;
	}

	void PlayFirstVoiceSound(){
		audio.PlayOneShot(circleBackSound,1);
	}
	
	void PlaySeconVoiceSound(){
		audio.PlayOneShot(ctAffirmSound,1);
	}	
	
	void PlayThirdVoiceSound(){
		audio.PlayOneShot(allQuietSound,1);
	}
	
	void PlayForthVoiceSound(){
		audio.PlayOneShot(anyoneSeeAnythingSound,1);
	}
	
	void PlayFithVoiceSound(){
		audio.PlayOneShot(nothingHappeningOverHereSound,1);
	}
	
	void PlaySixthVoiceSound(){
		audio.PlayOneShot(ctEnemysSound,1);
	}
	
	void loadResources(){
		texPause = (Texture)Resources.Load("paused-btn",typeof(Texture));
		texFire = (Texture)Resources.Load("fire-btn",typeof(Texture));
		texSnipper = (Texture)Resources.Load("target-btn",typeof(Texture));
		targetPointer = (Texture)Resources.Load("texTargetPointer",typeof(Texture));
		healthBarBG = (Texture)Resources.Load("health-bar",typeof(Texture));
		healthBarFG = (Texture)Resources.Load("health-bar2",typeof(Texture));		
		texResume = (Texture)Resources.Load("resume",typeof(Texture));		
		texRestart = (Texture)Resources.Load("restart",typeof(Texture));
		texMenu = (Texture)Resources.Load("menu",typeof(Texture));
		texBG = (Texture)Resources.Load("texBG",typeof(Texture));		
		texsnipperPointer = (Texture)Resources.Load("snipper",typeof(Texture));	
		pauseTex = (Texture)Resources.Load("paused-dialogbox",typeof(Texture));		
		gameoverTex = (Texture)Resources.Load("game-over",typeof(Texture));		
	}

	
	void LateUpdate() {
		// m_LastFrameShot starts at -10, so the flash stays off until the first shot. BulletFire
		// runs from OnGUI, after this frame's LateUpdate, so the flash shows on the next frame only,
		// the first one drawn after the shot.
		if (this.m_LastFrameShot == Time.frameCount - 1) {
			this.muzzleFlash.enabled = true;
		}

		else{
			this.muzzleFlash.enabled = false;	
		}		
	}
	
	void Update(){
		
		// Finds the Player object by name twice every frame and pins its local height.
		Vector3 playerPos = GameObject.Find("Player").transform.localPosition;
		playerPos.y = 7.934039f;		
		GameObject.Find("Player").transform.localPosition = playerPos;
		
		// LauncherEnemy raises this static flag, and it is cleared here, so each rocket plays the
		// explosion once; the sound follows 1 second later through Explosion.
		if (LauncherEnemy.isRocketFire) {
			explosion.gameObject.SetActive(true);
			explosion.gameObject.particleSystem.Play();
			LauncherEnemy.isRocketFire = false;
			Invoke ("Explosion", 1);
			shake();
		}
	}
	
	void Explosion () {
		AudioSource.PlayClipAtPoint(explosionSound, transform.position);
	}

	/// <summary>
	/// This is called from OnGUI, so GUI calls work here, and the whole body but the ad repeats on
	/// every GUI event while health is at or below 0; the ad is shown once.
	/// </summary>
	void OnDeath () {
		if (!isDeathAds){
			AdsManager.ShowHeyzapInterstitial();
			isDeathAds = true;
		}		
		GUI.DrawTexture(new Rect(0,0,SW,SH), texBG);
		// The body repeats on every GUI event, but the score is written only when it beats the
		// stored best.
		if (score > bestScore){
			bestScore = score;
			PlayerPrefs.SetInt("bestScore", bestScore);
			PlayerPrefs.Save();
		}
		heliAudio.SetActive(false);
		guiSkin.customStyles[0].fontSize=Screen.width / 15 ;
		GUI.DrawTexture(new Rect(SW * 0.242f, SH *0.25f, SW * 0.5f, SH * 0.5f), gameoverTex);
		if(GUI.Button(new Rect(SW * 0.36f, SH * 0.43f, SW * 0.25f, SH * 0.09f), texRestart,guiSkin.customStyles[0])) {
			// The coroutine runs to its first yield at once, so the activity indicator starts
			// before the level load begins.
			StartCoroutine(Load());
			PlayButtonSound();
			Application.LoadLevel(2);
		}
		if(GUI.Button(new Rect(SW * 0.36f, SH * 0.55f, SW * 0.25f, SH * 0.09f), texMenu,guiSkin.customStyles[0])) {
			StartCoroutine(Load());
			PlayButtonSound();
			Application.LoadLevel(1);
		}		
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the result is 0, 1 or 2, and the
	/// Headbobber turns on one time in three. Nothing here turns it off.
	/// </summary>
	void shake () {
		if (Random.Range (0,3) == 1) {
			this.script.enabled = true;
		}
	}
		
	/// <summary>
	/// OnGUI runs several times a frame, once for layout, once for repaint and once for each input
	/// event, so everything called from here, firing included, can happen more than once a frame.
	/// </summary>
	void OnGUI () {
		GUI.skin=guiSkin;
		GUI.Label(new Rect(SH * 0.01f, SH * 0.07f, SH * 0.2f, SH * 0.2f),"Score : "+score, guiSkin.customStyles[2]);
		GUI.Label(new Rect(SH * 0.01f, SH * 0.12f, SH * 0.2f, SH * 0.2f),"Best : "+PlayerPrefs.GetInt("bestScore"), guiSkin.customStyles[2]);
		if (currentHealth>0){
			if(!isSnipper)
					GUI.DrawTexture(new Rect(SW/2-(targetPointer.width/3.7f), (SH/2)-(targetPointer.height/3.4f),targetPointer.width/2,targetPointer.height/2), targetPointer);
		}		
		if(!isPause)
			DrawGamePlayGUI();
		// The helicopter audio and this object's AudioSource are stopped on every pass while the
		// pause dialog is shown.
		if(isPause && currentHealth>0) {
			heliAudio.SetActive(false);
			audio.Stop();
			DrawPauseDialog();
		}		
		if(GUI.Button(new Rect(SW - SH * 0.119f, SH * 0.02f, SH * 0.108f, SH * 0.108f),texPause, guiSkin.customStyles[0])){
			isPause = true;
			PlayerPrefs.SetInt("onpaus",1);			
			// Pausing silences all audio. Resume gets it back only through PlayButtonSound, which
			// sets the volume to 1 when SoundOn is "True".
			AudioListener.volume = 0;
		}		
		if(currentHealth <= 0){
			// Forcing isPause keeps later passes out of DrawGamePlayGUI, and the health check
			// keeps them out of the pause dialog, so only OnDeath draws.
			isPause=true;			
			AudioListener.volume = 0;
			OnDeath();
		}	
		
	}

	void DrawPauseDialog(){
		GUI.DrawTexture(new Rect(0,0,SW,SH), texBG);
		GUI.DrawTexture(new Rect(SW * 0.242f, SH *0.24f, SW * 0.5f, SH * 0.5f), pauseTex);
		// The fire image is drawn here only as part of the paused screen; it isn't a button.
		GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f),texFire);
		guiSkin.customStyles[0].fontSize=Screen.width / 15 ;
		if(GUI.Button(new Rect(SW * 0.36f,SH * 0.39f, SW * 0.25f, SH * 0.09f ), texResume,guiSkin.customStyles[0])) {
			isPause = false;
			isAdsPause = true;
			PlayButtonSound();
		}
		if(GUI.Button(new Rect(SW * 0.36f,SH * 0.500f, SW * 0.25f, SH * 0.09f), texMenu,guiSkin.customStyles[0])) {
			StartCoroutine(Load());
			PlayButtonSound();
			Application.LoadLevel(1);
		}
		if(GUI.Button(new Rect(SW * 0.36f,SH * 0.61f, SW * 0.25f, SH * 0.09f), texRestart,guiSkin.customStyles[0])) {
			StartCoroutine(Load());
			PlayButtonSound();
			Application.LoadLevel(2);
											
		}	
	
	}
	
	void PlayButtonSound(){
		// The click plays twice, through a temporary source at this position and through this
		// object's AudioSource.
		if(PlayerPrefs.GetString("SoundOn") == "True"){
			AudioListener.volume = 1;
			AudioSource.PlayClipAtPoint(buttonclick, transform.position);	
			audio.PlayOneShot(buttonclick,1);
		}
	}
	
	void DrawGamePlayGUI(){
		float healthBarWidth;
				
		// Once MAX_HEALTH differs, it is copied into currentHealth on each pass. For example,
		// MAX_HEALTH 600 with SH 720 gives 600 / 1000 × 239 / 1.23 ≈ 117 pixels.
		if (MAX_HEALTH == INITIAL_HEALTH) {
			healthBarWidth = currentHealth / 100 * btnHealthWidth/1.23f;
		}
		else {
			currentHealth = MAX_HEALTH;
			healthBarWidth = currentHealth / INITIAL_HEALTH * btnHealthWidth/1.23f;
		}	
		// Health Bar
		GUI.DrawTexture( new Rect(btnHealthX,btnHealthY,btnHealthWidth, btnHealthHeight), healthBarBG);
		// With SH 720, btnHealthY is 14 and btnHealthHeight is 30, so this rect starts at y 39.2
		// with height 30 − 48 = −18.
		GUI.DrawTexture(new Rect(SH * 0.059f ,btnHealthY + btnHealthY *1.8f,healthBarWidth, btnHealthHeight-(btnHealthHeight*1.6f)), healthBarFG);
		
		// Snipper
		if(GUI.Button(new Rect(SW- SH * 0.146f, SH * 0.401f, SH * 0.128f, SH * 0.128f),texSnipper, guiSkin.customStyles[0])){
			// GUI.Button reports a click on release, so the scope toggles once per tap, and not
			// during a reload.
			if (Time.time > timeReload){
				isSnipper = !isSnipper;	
			}
		}
		// Leaves before the camera zoom and the fire input are handled, so a paused or dead player
		// can't shoot.
		if(isPause || currentHealth <= 0){
			return;	
		}
		if(isSnipper){
			// Changes the field of view of the Camera on this GameObject, not Camera.main: 10
			// while scoped and 40 otherwise.
			camera.fieldOfView=10;
			GUI.DrawTexture(new Rect(0,0,SW,SH),texsnipperPointer, ScaleMode.StretchToFill);
		}else{
			camera.fieldOfView=40;	
		}
		GUI.Button(new Rect(SW- SH * 0.146f, SH * 0.401f, SH * 0.128f, SH * 0.128f),texSnipper, guiSkin.customStyles[0]);
		// Fire Button
		if(Application.platform == RuntimePlatform.WindowsEditor){
			if(rectFire.Contains(Input.mousePosition) && Input.GetMouseButton(0)){
				GUI.DrawTexture(new Rect(SW-SH*0.237f-5,SH*0.7f-5,SH*0.236f,SH*0.236f),texFire);
				BulletFire();
			}else{
				GUI.DrawTexture(new Rect(SW-SH*0.237f,SH*0.7f,SH*0.216f,SH*0.216f),texFire);
			}
		}else{
			// Each touch inside rectFire calls BulletFire, so two fingers on the button make two
			// calls in one pass.
			for ( int i = 0; i <  Input.touchCount; i++ )
            if ( rectFire.Contains(Input.GetTouch(i).position) && Input.touchCount > 0){
					isFireButtonTexture = false;
					BulletFire();	
			}
			if(!isFireButtonTexture){
				isFireButtonTexture = true;
				GUI.DrawTexture(new Rect(SW-SH*0.237f-5,SH*0.7f-5,SH*0.236f,SH*0.236f),texFire);
			}else{
			
				GUI.DrawTexture(new Rect(SW-SH*0.237f,SH*0.7f,SH*0.216f,SH*0.216f),texFire);
			}
		}			
	}
	
	public void BulletFire () {
		// BulletFire may run several times a frame, but the "Fire" animation starts on the first
		// shot, and the isPlaying check then blocks further shots until it ends. The rate of fire
		// follows that animation's length.
		if(Time.time > timeReload && countReload >=0 && playerGunBurst > 0 && (!GunMachine.animation.isPlaying)){
			this.m_LastFrameShot = Time.frameCount;
			AudioSource.PlayClipAtPoint(FireSound,transform.position);	
			audio.PlayOneShot(shellSound,1);
			GunMachine.animation.Play("Fire");
			if (playerGunBurst > 0){
				playerGunBurst --;
			}
			// When the last round is spent, the reload starts in the same call, and timeReload
			// then blocks firing.
			if(Time.time > timeReload && playerGunBurst <= 0 &&  countReload > 0){
				ReloadWeapon();
			} 		
			// The ray is cast only after a shot is fired, so each shot makes one hit test.
			OnColliderHit();			
		}
		// A successful reload has already refilled the burst, so this runs only when no reload
		// happens, which is when countReload is 0 or less. At Time.time 7.4, DFireTime becomes 8.
		if (playerGunBurst <= 0 && Time.time > DFireTime){
			DFireTime = (int)(Time.time + 1);
			AudioSource.PlayClipAtPoint(playerBurstSound, transform.position);
		}		
	}
	
	void  ReloadWeapon () {
		AudioSource.PlayClipAtPoint(ReloadSound,transform.position);	
		GunMachine.animation.Play("Reload");	
		// For example, a reload at Time.time 12.7 sets 16, so shooting resumes about 3.3 seconds
		// later.
		timeReload = (int)(Time.time + 4); 
		isReloadSec = true;
		countReload -= 0;
		playerGunBurst = 30;		
	}
	
	void OnColliderHit() {
		
		// The ray goes from Camera.main's viewport centre with no distance or layer limit, and hit
		// then holds the nearest collider. Tags not listed fall to the default case.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));
		if (Physics.Raycast(ray, out hit)) {
			
			switch  (hit.collider.tag){
				
			case "Enemy1":
				hitEnemy1();				
				break;				
			case "Enemy2":
				hitEnemy2();				
				break;
			case "Enemy3":
				hitEnemy3();				
				break;
			case "TowerEnemy":
				hitTowerEnemy();				
				break;
			case "HeliEnmies":
				HitHeliEnemy();				
				// Overwrites the bloodEffect field with the new splash, and HitHeliEnemy's Destroy
				// on the next heli hit uses that stored splash.
				bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
				Destroy (bloodEffect, 1.0f);
				break;
			case "Container":
				GameObject metalObj = (GameObject)Instantiate(metal, hit.point, transform.rotation);
				Destroy (metalObj, 1.0f);				
				AudioSource.PlayClipAtPoint(metalSound,transform.position);
				break;			
			case "HeliEffct":
				// The smoke object turns on 2 seconds after the first HeliEffct hit, and later
				// hits only spawn impact smoke.
				if(!isEffectStart){
					isEffectStart = true;
					Invoke("SmokeEffct", 2.0f);
				}
				GameObject heiSmoke = (GameObject)Instantiate(heiSmokeEffect, hit.point, transform.rotation);
				Destroy (heiSmoke, 1.0f);				
				AudioSource.PlayClipAtPoint(metalSound,transform.position);
				break;
			case "Sandbags":
				GameObject dustObj = (GameObject)Instantiate(dust, hit.point, transform.rotation);
				Destroy (dustObj, 1.0f);
				break;
			case "HeliPad":
				GameObject instObj = (GameObject)Instantiate(prefebTerrain, hit.point, transform.rotation);
				Destroy (instObj, 1.0f);
				AudioSource.PlayClipAtPoint(concreteSound,transform.position);
				break;
			case "WoodenTower":
				GameObject woodfrag = (GameObject)Instantiate(wood, hit.point, transform.rotation);
				Destroy (woodfrag, 1.0f);
				AudioSource.PlayClipAtPoint(woodSound,transform.position);
				break;				
			default:
				GameObject instObject = (GameObject)Instantiate(prefebTerrain, hit.point, transform.rotation);
				Destroy (instObject, 1.0f);
				AudioSource.PlayClipAtPoint(concreteSound,transform.position);
				break;
			}		
					
		}
	}
	
	/// <summary>
	/// Starts the large Android activity indicator. WaitForSeconds(0) then gives up control, which
	/// ends the coroutine on its next step.
	/// </summary>
	public IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (0); 
	}
	
	public void hitEnemy1 () {
		fireEffect = (GameObject)Instantiate(prefebFireEffect,hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);
		// The squat-fire animation plays on layer 1, but the enemy is destroyed at the end of this
		// frame, and the spawned ragdoll stands in for it for 4 seconds.
		hit.collider.gameObject.animation["MRG_Fire_squat"].layer = 1;
		hit.collider.gameObject.animation.Play("MRG_Fire_squat");			
		// Random.Range(0,3) gives 0, 1 or 2, and each value picks one of the three praise lines.
		int index = Random.Range(0,3);	
		score += 10;
		if(index == 0){
			AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
		}else if (index == 1){			
			AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
		}else {
			AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
		}
		GameObject launcherDeath = (GameObject)Instantiate(LauncherRegdoll,hit.point, hit.transform.rotation);
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
		Destroy (bloodEffect, 1.0f);
		
		Destroy (hit.collider.gameObject);
		Destroy (launcherDeath.gameObject, 4.0f);
		
	}

	public void hitEnemy2 () {
		Debug.DrawRay(transform.position, hit.point, Color.green);			
		fireEffect = (GameObject)Instantiate(prefebFireEffect,hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);	
		int index = Random.Range(0,3);		
		score += 10;
		if(index == 0){
			AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
		}else if (index == 1){			
			AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
		}else {
			AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
		}
		GameObject enemyDeathObj = (GameObject)Instantiate(Regdoll,hit.point, hit.transform.rotation);
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
		Destroy (bloodEffect, 1.0f);			 
		// The 0.1-second delay leaves the enemy in place briefly while its ragdoll is spawned, and
		// the ragdoll is removed after 4 seconds.
		Destroy (hit.collider.gameObject, 0.1f);
		Destroy (enemyDeathObj.gameObject, 4.0f);	
	}

	public void hitEnemy3 () {
		Debug.DrawRay(transform.position, hit.point, Color.green);
		
		fireEffect = (GameObject)Instantiate(prefebFireEffect,hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);		
		
		// Score and praise come only on the hit that starts the death animation, so extra hits in
		// the second before Destroy add nothing.
		if (!hit.collider.gameObject.animation.IsPlaying ("Daying_on_back")) {
			int index = Random.Range(0,3);		
			score += 10;
			if(index == 0){
				AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
			}else if (index == 1){			
				AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
			}else {
				AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
			}
		}
		// Layer 4 sits above the lower animation layers, so the death animation overrides whatever
		// the enemy was playing.
		hit.collider.gameObject.animation["Daying_on_back"].layer = 4;
		hit.collider.gameObject.animation.Play("Daying_on_back");
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
		Destroy (bloodEffect, 1.0f);
		Destroy (hit.collider.gameObject, 1.0f);
	}
	
	public void hitTowerEnemy () {
		Debug.DrawRay(transform.position, hit.point, Color.green);
		
		fireEffect = (GameObject)Instantiate(prefebFireEffect,hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);		
		
		// Uses the same rule as hitEnemy3: score only on the first hit, then the death animation
		// and removal after 1 second.
		if (!hit.collider.gameObject.animation.IsPlaying ("Daying_on_back")) {
			int index = Random.Range(0,3);		
			score += 10;
			if(index == 0){
				AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
			}else if (index == 1){			
				AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
			}else {
				AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
			}
		}
		hit.collider.gameObject.animation["Daying_on_back"].layer = 4;
		hit.collider.gameObject.animation.Play("Daying_on_back");
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
		Destroy (bloodEffect, 1.0f);
		
		Destroy (hit.collider.gameObject, 1.0f);
	}
	
	void HitHeliEnemy () {		
		fireEffect = (GameObject)Instantiate(prefebFireEffect,hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);		
		heliEnemyHealth ++;
		// Every fifth heli hit in total finishes the target. It scores 30 unless that target is
		// already playing its death animation, and the counter goes back to 0.
		if(heliEnemyHealth == 5){
			if (!hit.collider.animation.IsPlaying ("Daying_squat")) {
				Destroy (bloodEffect, 1.0f);
				score += 30;
			}
			// The death animation plays at 0.7 speed on layer 3, and the object is destroyed 1.5
			// seconds later.
			hit.collider.gameObject.animation["Daying_squat"].speed = 0.7f;
			hit.collider.gameObject.animation["Daying_squat"].layer = 3;
			hit.collider.gameObject.animation.Play("Daying_squat");
			Destroy (hit.collider.gameObject, 1.5f);
			heliEnemyHealth = 0;
		}
		 
	}
	
	/// <summary>
	/// Called once through Invoke from the HeliEffct case; it activates the smoke object from the
	/// scene.
	/// </summary>
	void SmokeEffct(){
		smokeEffect.SetActive(true);	
	}
}
