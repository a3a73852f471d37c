/*
 * Runs a stage-based room puzzle. It rebuilds the room for the current stage, turns swipes and
 * keys into camera turns, and reacts to clicked items. Update is the hub: it reads input and sets
 * CameraManager.MoveDir, then calls MoveStart. It also forwards the static ItemActive, HideActive
 * and ItemName requests to CheckItemStart and CheckHideStart. Every stage keeps its progress in
 * StageKey and compares it with StageLock, and a match removes a wall. ResetOnStart depends on the
 * transform snapshot taken in Start. It is also called again when the black SplashPanel reaches
 * full opacity, so a stage reload happens while the screen is dark. Progress is saved in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Clip roles: collision is played from Update when CollisionSeActive is raised, click marks
	/// item taps, move marks turns, and crash marks breaking. audioClip is used by the menu,
	/// stage-select and share buttons.
	/// </summary>
	public AudioClip audioClipCollision;
	public AudioClip audioClipClick;
	public AudioClip audioClipMove;
	public AudioClip audioClipCrash;
	public AudioClip audioClip;
	/// <summary>
	/// Besides the one-shots, this source's own clip is started with Play during the exit fade, and
	/// its volume is lowered each frame of that fade.
	/// </summary>
	private AudioSource audioSource;

	/// <summary>
	/// Start and end points of the first touch. The distances and signs are recomputed each time
	/// that touch ends, so nothing carries over between swipes.
	/// </summary>
	private float swipeDistX, swipeDistY;
	private float SignValueX ,SignValueY;
	private Vector2 startPos, endPos;
	/// <summary>
	/// Raised by other components. Update plays the collision clip at most once per raise and then
	/// clears the flag.
	/// </summary>
	public static bool CollisionSeActive ;

	/// <summary>
	/// BreakWall is repositioned per stage in ResetOnStart. BreakItem is moved onto whichever item
	/// breaks before it plays. BreakBoss is used by stage 17.
	/// </summary>
	public ParticleSystem BreakWall ;
	public ParticleSystem BreakItem ;
	public ParticleSystem BreakBoss ;
	public static bool BreakChange;

	/// <summary>
	/// ItemActive and ItemName come from other components. HideActive is also raised inside
	/// CheckItemStart on stage 16, and Update consumes it on the following frame.
	/// </summary>
	public static bool ItemActive;
	public static bool HideActive;
	/// <summary>
	/// ExitBlockActive starts true on stages 0 and 4 and is cleared when their wall comes down.
	/// ExitActive is cleared by any qualifying swipe and by the stage 4 wall removal.
	/// </summary>
	public static bool ExitBlockActive;
	public static bool ExitActive;

	/// <summary>
	/// The four room walls. ResetOnStart puts them back at local x or z of ±2 with scale (1,5,1)
	/// and turns them on, before any stage-specific case changes them.
	/// </summary>
	public GameObject OutWall0 ;
	public GameObject Wall1 ;
	public GameObject Wall4 ;
	public GameObject Wall7 ;
	public GameObject Wall10 ;

	/// <summary>
	/// StageLevel is the highest stage ever entered and StageNum is the current one. Both are
	/// loaded from PlayerPrefs with a default of 0.
	/// </summary>
	public static int StageLevel ;
	public static int StageNum ;
	public GameObject MenuBtn ;
	public Text StageText ;

	/// <summary>
	/// Frame counter for the opening splash. It is 0 until Unity's own splash ends, then set to 120
	/// and counted down to 1, where it stays. Only at 1 does Update run the black-panel fade logic.
	/// </summary>
	private int SplashCt ;
	public GameObject SplashPanel ;
	public GameObject SplashImage ;
	public GameObject StagePanel ;
	public GameObject StageObject ;
	public GameObject LinkPanel ;
	/// <summary>
	/// Per-stage target and progress counter. A stage's wall opens when StageKey reaches StageLock.
	/// Stages that never compare against StageLock leave it as the previous stage set it.
	/// </summary>
	public static int StageLock;
	public static int StageKey;
	public static string ItemName;
	/// <summary>
	/// Local scale, position and Euler angles of every StageObject child, indexed by enumeration
	/// order. They are captured once in Start and replayed in ResetOnStart, so the children must
	/// stay the same and in the same order afterwards.
	/// </summary>
	private Vector3[] ItemInitScl;
	private Vector3[] ItemInitPos;
	private Vector3[] ItemInitAng;
	/// <summary>
	/// Carries an emission colour from the clicked stage-16 item to the slot that was hidden
	/// before.
	/// </summary>
	private Color TempColor;
	/// <summary>
	/// Each flag gates one of the stage-24 items in ResetOnStart: 1 goes with 24_0, 14 with 24_1,
	/// 18 with 24_2 and 22 with 24_3. Each flag is reset to false when its own stage is loaded.
	/// </summary>
	public static bool LastStageKey1;
	public static bool LastStageKey14;
	public static bool LastStageKey18;
	public static bool LastStageKey22;

	private void Awake()
	{
		// Every timed effect here counts frames, so this rate fixes their length. The 120-frame
		// splash lasts about 2 s, and an alpha step of 0.02 takes 50 frames (about 0.83 s) to go
		// from 0 to 1.
		Application.targetFrameRate = 60; 
	}

	void Start ()
	{
		audioSource = gameObject.GetComponent<AudioSource>();

		// All three arrays must be filled before the ResetOnStart call at the end of Start,
		// because that call reads them by index.
		ItemInitScl = new Vector3[StageObject.transform.childCount];
		ItemInitPos = new Vector3[StageObject.transform.childCount];
		ItemInitAng = new Vector3[StageObject.transform.childCount];
		int i = 0 ;
		foreach(Transform child in StageObject.transform){
			ItemInitScl[i] = child.gameObject.transform.localScale;
			ItemInitPos[i] = child.gameObject.transform.localPosition;
			ItemInitAng[i] = child.gameObject.transform.localEulerAngles;
			i++;
		}

		// On a first run both keys are missing, so both read as 0, and the menu button stays
		// hidden until a later reset enters a non-zero stage.
		StageLevel = PlayerPrefs.GetInt ("StageLevel", 0);
		StageNum = PlayerPrefs.GetInt ("StageNum", 0);
		if(StageLevel == 0 && StageNum == 0){
			MenuBtn.SetActive(false);
		}
		CollisionSeActive = false;
		ExitBlockActive = false;
		ExitActive = false;
		StageLock = 0;
		StageKey = 0;
		// The panel begins visible, and Update fades it out once SplashCt reaches 1 and the camera
		// is not in an exit move.
		SplashPanel.SetActive(true);
		SplashCt = 0;
		ResetOnStart();
	}

	/// <summary>
	/// Each frame runs in this order: collision sound, splash countdown and fades, final-stage
	/// panel placement, stage-specific triggers, pending item requests, then touch and key input.
	/// </summary>
	void Update ()
	{
		if(CollisionSeActive){
			CollisionSeActive = false;
			// The collision sound is suppressed while the black panel is at least half opaque, so
			// hits during a transition stay silent.
			if(SplashPanel.GetComponent<Image>().color.a < 0.5f){
				audioSource.PlayOneShot(audioClipCollision);
			}
		}

		// Arms the countdown once, on the first frame after Unity's own splash screen ends, while
		// the splash image is still shown.
		if(Application.isShowingSplashScreen == false && SplashImage.activeSelf == true && SplashCt == 0){
			SplashCt = 120;
		}

		// Stops at 1 rather than 0, so the 120 cannot be re-armed and the fade branch below stays
		// enabled from then on.
		if(SplashCt > 1){
			SplashCt-- ;
		}
		if(SplashCt == 1){
			// MoveDir of 5 or more marks an exit move. While it lasts the panel is left alone, so
			// the fade-out only starts once the move has ended.
			if(SplashPanel.GetComponent<Image>().color.a > 0 && CameraManager.MoveDir < 5){
				// Full black is the moment to rebuild the stage unseen. The alpha is snapped to
				// exactly 1 first, which absorbs float drift from the 0.02 steps, and the menus
				// are closed before ResetOnStart reloads whatever StageNum now holds.
				if(SplashPanel.GetComponent<Image>().color.a > 0.99f){
					SplashPanel.GetComponent<Image>().color = new Color(0,0,0,1);
					LinkPanel.SetActive(false);
					StagePanel.SetActive(false);
					ResetOnStart();
				}
				// At 60 fps this takes about 50 frames from 1 to 0. The splash image fades at 0.04
				// per frame, twice as fast, so it is gone before the panel is.
				SplashPanel.GetComponent<Image>().color -= new Color(0,0,0,0.02f);
				if(SplashImage.activeSelf == true){
					SplashImage.GetComponent<RawImage>().color -= new Color(0,0,0,0.04f);
				}
				// Snapping to exactly 0 matters because the exit branch below tests alpha == 0 to
				// start its audio. The exit sound is stopped here and its volume restored for next
				// time.
				if(SplashPanel.GetComponent<Image>().color.a < 0.1f){
					SplashPanel.GetComponent<Image>().color = new Color(0,0,0,0);
					audioSource.Stop();
					audioSource.volume = 1f;
				}
			}else if(SplashImage.activeSelf == true){
				// Runs once the panel is clear: the banner flag on GoogleMobileAdsScript is raised
				// and the splash image is removed for good.
				GoogleMobileAdsScript.BannerActive = true;
				SplashImage.SetActive(false);
			}
		}
		// Exit fade for ordinary stages. The clip starts when the panel is still exactly clear,
		// then the panel darkens 0.02 per frame to 1 while the volume drops 0.01 per frame. After
		// 50 frames the panel is black and the volume is about 0.5.
		if(CameraManager.MoveDir > 4 && StageNum < 24){
			if(SplashPanel.GetComponent<Image>().color.a == 0){
				audioSource.Play();
			}
			if(SplashPanel.GetComponent<Image>().color.a < 1){
				SplashPanel.GetComponent<Image>().color += new Color(0,0,0,0.02f);
			}
			audioSource.volume -= 0.010f ;
		}else if(CameraManager.MoveDir > 4 && StageNum >= 24){
			// From stage 24 up the menu button is hidden and the panel rises by only one 0.02
			// step, so the screen barely darkens. The volume also falls half as fast.
			if(SplashPanel.GetComponent<Image>().color.a == 0){
				audioSource.Play();
				if(MenuBtn.activeSelf == true){
					MenuBtn.SetActive(false);
				}
			}
			if(SplashPanel.GetComponent<Image>().color.a < 0.02f){
				SplashPanel.GetComponent<Image>().color += new Color(0,0,0,0.02f);
			}
			audioSource.volume -= 0.005f ;
		}

		// Once the camera has stopped beyond z 6, the link panel is shown. Its top edge is pushed
		// 1035 units below its top anchor, leaving it in the lower part of the screen.
		if(CameraManager.MoveDir == 0 && StageNum >= 24 && LinkPanel.activeSelf == false){
			if(Camera.main.transform.localPosition.z > 6f){
				LinkPanel.GetComponent<RectTransform>().offsetMin = new Vector2(0f,0f);
				LinkPanel.GetComponent<RectTransform>().offsetMax = new Vector2(-0f,-1035f);
				LinkPanel.SetActive(true);
			}
		}

		// On returning near z 0, the panel's offsets go back to -135, it is hidden and the menu
		// button is restored. Its activeSelf false is the guard that makes this run once.
		if(CameraManager.MoveDir == 0 && StageNum >= 24 && MenuBtn.activeSelf == false){
			if(Camera.main.transform.localPosition.z < 0.1f){
				LinkPanel.GetComponent<RectTransform>().offsetMin = new Vector2(0f,0f);
				LinkPanel.GetComponent<RectTransform>().offsetMax = new Vector2(-0f,-135f);
				LinkPanel.SetActive(false);
				MenuBtn.SetActive(true);
			}
		}

		// Stage 17 clears as soon as StageKey equals StageLock (1). Wall10 being active is the
		// guard that makes this happen only once.
		if(StageNum == 17 && StageKey == StageLock && Wall10.activeSelf == true){
			// The particle effect takes 17_0's x and keeps its own y and z, so the burst lines up
			// with the item before the item is hidden.
			BreakBoss.transform.localPosition = new Vector3(StageObject.transform.FindChild("17_0").gameObject.transform.localPosition.x,BreakBoss.transform.localPosition.y ,BreakBoss.transform.localPosition.z) ;
			BreakBoss.GetComponent<ParticleSystem>().Play();
			StageObject.transform.FindChild("17_0").gameObject.SetActive(false);
			Wall10.SetActive(false);
		}

		// Stage 18's three items load purple with red 0.4, and CheckItemStart breaks them only at
		// red 0.2. When StageKey reaches 1 they are dimmed and the key jumps to 2. Three breaks
		// then bring it to 5, which is StageLock.
		if(StageNum == 18 && StageKey == 1){
			StageKey = 2;
			StageObject.transform.FindChild("18_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("18_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("18_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
		}

		// Stage 20 removes Wall1 with a crash once StageKey equals its StageLock of 4. The
		// activeSelf test keeps this to a single time.
		if(StageNum == 20 && StageKey == StageLock && Wall1.activeSelf == true){
			audioSource.PlayOneShot(audioClipCrash);
			Wall1.SetActive (false);
			BreakWall.GetComponent<ParticleSystem>().Play () ;
		}

		// A hide request wins over an item request, and both flags are cleared before dispatch, so
		// each request runs only once. Stage 16 raises HideActive inside CheckItemStart, so its
		// hide runs one frame after the click.
		if(HideActive == true){
			ItemActive = false;
			HideActive = false;
			CheckHideStart(ItemName);
		}
		else if(ItemActive == true){
			ItemActive = false;
			CheckItemStart(ItemName);
		}

		// Only the first touch is tracked. Its start point is kept until the frame in which it
		// ends.
		if (Input.touchCount > 0 ){
			if (Input.GetTouch(0).phase == TouchPhase.Began){
				Touch touch = Input.touches[0];
				startPos = touch.position ;
			}
		}

		if (Input.touchCount > 0  ){	
			if (Input.GetTouch(0).phase == TouchPhase.Ended){
				Touch touch = Input.touches[0];
				endPos = new Vector2(touch.position.x, touch.position.y);
				// The length of an x-only vector is |endX − startX|. For example, a start x of 100
				// and an end x of 40 gives 60, which is over 50. The sign is then −1, so MoveDir
				// becomes 2.
				swipeDistX = (new Vector3(endPos.x, 0,0) - new Vector3(startPos.x, 0,0)).magnitude;
				// A horizontal move over 50 pixels counts as a left or right turn. A vertical
				// swipe counts only if the horizontal move stayed under 50, and only a downward
				// swipe acts, and only while the camera stands still.
				if (swipeDistX >50 && StagePanel.activeSelf == false){
					ExitActive = false;
					audioSource.PlayOneShot(audioClipMove);
					// The move sound plays and ExitActive is cleared even while the camera is
					// already turning. Only the MoveDir change and MoveStart wait for MoveDir 0.
					SignValueX = Mathf.Sign(endPos.x - startPos.x);
					if (SignValueX > 0 && CameraManager.MoveDir == 0){
						CameraManager.MoveDir = 1;
						MoveStart();
					}else if (SignValueX < 0 && CameraManager.MoveDir == 0){
						CameraManager.MoveDir = 2;
						MoveStart();
					}
				}
				// Example: start (200,300) and end (220,200) give distX 20 and distY 100, with
				// sign −1, so MoveDir becomes 3. An upward swipe of the same size clears
				// ExitActive and does nothing else.
				swipeDistY = (new Vector3(0,endPos.y, 0) - new Vector3(0,startPos.y, 0)).magnitude;
				if (swipeDistX < 50 && swipeDistY > 50 && StagePanel.activeSelf == false){
					ExitActive = false;
					SignValueY = Mathf.Sign(endPos.y - startPos.y);
					if (SignValueY < 0 && CameraManager.MoveDir == 0){
						audioSource.PlayOneShot(audioClipMove);
						CameraManager.MoveDir = 3;
					}
				}
			}
		}

		// Keyboard input mirrors the swipes: "a" gives MoveDir 1 like a rightward swipe, "d" gives
		// 2 and "s" gives 3. Unlike swipes, keys also work while the stage panel is open.
		if(Input.GetKeyUp("a")&& CameraManager.MoveDir == 0){
			audioSource.PlayOneShot(audioClipMove);
			CameraManager.MoveDir = 1;
			MoveStart();
		}
		if(Input.GetKeyUp("d")&& CameraManager.MoveDir == 0){
			audioSource.PlayOneShot(audioClipMove);
			CameraManager.MoveDir = 2;
			MoveStart();
		}
		if(Input.GetKeyUp("s")&& CameraManager.MoveDir == 0){
			audioSource.PlayOneShot(audioClipMove);
			CameraManager.MoveDir = 3;
		}
		if(Input.GetKeyUp("m")&& CameraManager.MoveDir == 0){
			MenuOnStart();
		}
		// "n" jumps straight to stage 1 through the same path as the stage-select buttons.
		if(Input.GetKeyUp("n")&& CameraManager.MoveDir == 0){
			StageSelectOnStart(1);
		}
	}

	/// <summary>
	/// The panel is set to full black and the stage is rebuilt at once. On the next frame with
	/// SplashCt at 1 and MoveDir 0, Update sees alpha above 0.99, closes both menus, runs
	/// ResetOnStart again and fades back in.
	/// </summary>
	public void StageSelectOnStart(int stage)
	{
		audioSource.PlayOneShot(audioClip);
		StageNum = stage;
		// ResetOnStart at the end of this method overwrites this key with the chosen stage number.
		PlayerPrefs.SetInt("StageNum",0);
		// Camera angle, turn state and the angle flag are all reset, so the new stage always opens
		// facing the same wall.
		CameraManager.InitAng = true;
		CameraManager.MoveDir = 0;
		CameraManager.CurAng = 0;
		SplashPanel.GetComponent<Image>().color = new Color(0,0,0,1);
		ResetOnStart();
	}

	/// <summary>
	/// Rebuilds the room for StageNum. It saves progress, restores the walls and every StageObject
	/// child from the Start snapshots, shows only the children tagged for this stage, and then
	/// applies the stage-specific starting state, including its StageLock, StageKey and colours.
	/// </summary>
	public void ResetOnStart()
	{
		PlayerPrefs.SetInt("StageNum",StageNum);
		// StageLevel only ever rises here. With StageLevel 5, selecting stage 3 leaves it at 5,
		// while entering stage 6 raises and saves it as 6.
		if(StageNum > StageLevel){
			StageLevel = StageNum ;
			PlayerPrefs.SetInt("StageLevel",StageLevel);
		}
		ExitBlockActive = false;
		// Stage 0 is the one stage that never gets the menu button back from this method.
		if(MenuBtn.activeSelf == false && StageNum != 0){
			MenuBtn.SetActive(true);
		}
		StageText.text = StageNum.ToString();
		// Walls are restored before the stage cases run, because some cases change them again,
		// such as stage 4's tall Wall10 and stage 0's shifted Wall7.
		OutWall0.SetActive(true);
		Wall1.transform.localPosition = new Vector3(0f,0f,2f);
		Wall4.transform.localPosition = new Vector3(2f,0f,0f);
		Wall7.transform.localPosition = new Vector3(0f,0f,-2f);
		Wall10.transform.localPosition = new Vector3(-2f,0f,0f);
		Wall1.transform.localScale = new Vector3(1f,5f,1f);
		Wall4.transform.localScale = new Vector3(1f,5f,1f);
		Wall7.transform.localScale = new Vector3(1f,5f,1f);
		Wall10.transform.localScale = new Vector3(1f,5f,1f);
		Wall1.SetActive(true);
		Wall4.SetActive(true);
		Wall7.SetActive(true);
		Wall10.SetActive(true);
		Wall1.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.8f,0.8f,1f));
		Wall4.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.8f,0.8f,1f));
		Wall7.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.8f,0.8f,1f));
		Wall10.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.8f,0.8f,1f));
		// Resets the break particle colour to grey; stages 1, 2 and 6 recolour it just before
		// playing it.
		BreakItem.GetComponent<ParticleSystemRenderer>().material.SetColor("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));

		// The index follows the same child enumeration order used when the arrays were filled in
		// Start.
		int i = 0 ;
		foreach(Transform child in StageObject.transform){
			child.gameObject.transform.localPosition = ItemInitPos[i];
			child.gameObject.transform.localScale = ItemInitScl[i];
			// StageKey still holds the value left by the previous stage, because it is zeroed only
			// after this loop. Rotation and velocities are restored unless that value is 1000 or
			// more (as stage 1 starts at 1000 and stage 6 at 2222), or the stage being entered is
			// 1.
			if(StageKey < 1000 && StageNum != 1){
				child.gameObject.transform.localEulerAngles = ItemInitAng[i];
			}
			if(child.gameObject.GetComponent<Rigidbody>() != null && StageKey < 1000 && StageNum != 1){
				child.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				child.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			}
			// Every child starts from emission grey (0.2,0.2,0.2). Several checks in
			// CheckItemStart test for a component of exactly 0.2 to recognise an untouched item.
			child.gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			// Example: entering stage 7 activates only children tagged "Stage7" and deactivates
			// every other child.
			if(child.gameObject.tag == "Stage" + StageNum.ToString()){
				child.gameObject.SetActive(true);
			}else{
				child.gameObject.SetActive(false);
			}
			i++;
		}

		// The stage cases below may overwrite this starting value; stages 16, 15, 6, 2 and 1 all
		// do.
		StageKey = 0 ;

		// Each coloured key gets a blue component other than 0.2 (0.0, 0.8, 1.0, 0.0). Since
		// CheckItemStart breaks a stage-24 item only at blue 0.2, only items whose flag is true at
		// load stay grey and can be broken. Four breaks reach StageLock 4.
		if(StageNum == 24){
			StageLock = 4 ;
			BreakWall.transform.localPosition = new Vector3(0,1.5f,1.7f);
			BreakWall.transform.localScale = new Vector3(1f,2f,0.2f);
			if(LastStageKey1 == false){
				StageObject.transform.FindChild("24_0").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
			}
			if(LastStageKey14 == false){
				StageObject.transform.FindChild("24_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.8f,1f));
			}
			if(LastStageKey18 == false){
				StageObject.transform.FindChild("24_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.2f,1.0f,1f));
			}
			if(LastStageKey22 == false){
				StageObject.transform.FindChild("24_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.4f,0.0f,1f));
			}
		}else if(StageNum == 23){
			// Nine tiles must be lit in order to reach this lock.
			StageLock = 9 ;
			BreakWall.transform.localPosition = new Vector3(0,1.5f,1.7f);
			BreakWall.transform.localScale = new Vector3(1f,2f,0.2f);
		}else if(StageNum == 22){
			StageObject.transform.FindChild("22_6").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.4f,0.0f,1f));
			// Each of the six tiles 22_0 to 22_5 adds 1 when lit and 100 when broken, so 6 × 101 =
			// 606 once every tile is broken.
			StageLock = 606 ;
			LastStageKey22 = false;
		}else if(StageNum == 21){
			BreakWall.transform.localPosition = new Vector3(-1.7f,1.5f,0f);
			BreakWall.transform.localScale = new Vector3(0.2f,2f,1f);
		}else if(StageNum == 20){
			StageLock = 4 ;
			BreakWall.transform.localPosition = new Vector3(0,1.5f,1.7f);
			BreakWall.transform.localScale = new Vector3(1f,2f,0.2f);
		}else if(StageNum == 19){
			StageLock = 3 ;
		}else if(StageNum == 18){
			// The three purple items are locked until Update dims them. 18_4 and 18_5 take the
			// same colour given to stage 24's 24_2.
			StageObject.transform.FindChild("18_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.0f,0.6f,1f));
			StageObject.transform.FindChild("18_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.0f,0.6f,1f));
			StageObject.transform.FindChild("18_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.0f,0.6f,1f));
			StageObject.transform.FindChild("18_4").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.2f,1.0f,1f));
			StageObject.transform.FindChild("18_5").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.2f,1.0f,1f));
			StageLock = 5 ;
			BreakWall.transform.localPosition = new Vector3(0,1.5f,1.7f);
			BreakWall.transform.localScale = new Vector3(1f,2f,0.2f);
			LastStageKey18 = false;
		}else if(StageNum == 17){
			// Stage 17 is cleared by Update once StageKey reaches this value.
			StageLock = 1 ;
		}else if(StageNum == 16){
			// 16_7 starts hidden and StageKey holds its index, 7. Each later click moves the
			// hidden slot to the clicked item.
			StageKey = 7 ;
			// Items 1, 3, 4 and 6 start gold (red 0.8). The wall opens when gold sits on 0, 1, 4
			// and 5 instead.
			StageObject.transform.FindChild("16_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.6f,0.0f,1f));
			StageObject.transform.FindChild("16_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.6f,0.0f,1f));
			StageObject.transform.FindChild("16_4").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.6f,0.0f,1f));
			StageObject.transform.FindChild("16_6").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.6f,0.0f,1f));
			StageObject.transform.FindChild("16_0").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("16_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("16_5").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("16_7").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("16_7").gameObject.GetComponent<Renderer>().enabled = false;
		}else if(StageNum == 15){
			StageLock = 8 ;
			// A StageKey of −2 disables the direction sequence in MoveStart until 15_4 is clicked,
			// which sets it to −1.
			StageKey = -2 ;
			StageObject.transform.FindChild("15_5").gameObject.GetComponent<Renderer>().enabled = false;
			BreakWall.transform.localPosition = new Vector3(0,1.5f,-1.7f);
			BreakWall.transform.localScale = new Vector3(1f,2f,0.2f);
		}else if(StageNum == 14){
			StageObject.transform.FindChild("14_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.8f,1f));
			StageObject.transform.FindChild("14_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.8f,1f));
			StageObject.transform.FindChild("14_7").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.8f,1f));
			StageObject.transform.FindChild("14_9").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.8f,1f));
			StageObject.transform.FindChild("14_10").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.8f,1f));
			// 14_10 hangs without gravity until five other stage-14 items have been broken.
			StageObject.transform.FindChild("14_10").gameObject.GetComponent<Rigidbody>().useGravity = false;
			LastStageKey14 = false;
		}else if(StageNum == 13){
			StageLock = 3 ;
			// 13_0 starts hidden at its first spot. MenuOnStart shows it only while the stage
			// panel is open.
			StageObject.transform.FindChild("13_0").gameObject.transform.localPosition = new Vector3(-1.1f,2f,-1.3f);
			StageObject.transform.FindChild("13_0").gameObject.GetComponent<Renderer>().enabled = false;
		}else if(StageNum == 12){

		}else if(StageNum == 11){
			// StageLock 4 means all four switches pressed in order. They are also reset to grey
			// here, on top of the grey the child loop has already set.
			StageLock = 4 ;
			StageObject.transform.FindChild("11_0").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("11_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("11_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			StageObject.transform.FindChild("11_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
		}else if(StageNum == 10){
			// The bars start at heights 2, 3 and 4. Only a bar taller than 3.5 glows green, so
			// 10_2 glows from the start.
			StageObject.transform.FindChild("10_0").gameObject.transform.localScale = new Vector3(0.3f,2f,0.2f);
			StageObject.transform.FindChild("10_1").gameObject.transform.localScale = new Vector3(0.3f,3f,0.2f);
			StageObject.transform.FindChild("10_2").gameObject.transform.localScale = new Vector3(0.3f,4f,0.2f);
			StageObject.transform.FindChild("10_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.8f,0.0f,1f));
		}else if(StageNum == 9){
			// 9_0 must be hit three times. It moves after the first two hits and disappears on the
			// third.
			StageLock = 3 ;
			StageObject.transform.FindChild("9_0").gameObject.transform.localPosition = new Vector3(-0.7f,1.5f,1.3f);
		}else if(StageNum == 8){
			// 8_2 starts at x 0.5 and slides to 1.5 when the three shape pieces are solved. The
			// pieces start at (y,z) of (0.7,0.7), (0.2,0.2) and (0.2,0.6).
			StageObject.transform.FindChild("8_2").gameObject.transform.localPosition = new Vector3(0.5f,0.8f,1);
			StageObject.transform.FindChild("8_3").gameObject.transform.localScale = new Vector3(0.2f,0.7f,0.7f);
			StageObject.transform.FindChild("8_4").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
			StageObject.transform.FindChild("8_5").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.6f);
		}else if(StageNum == 7){

		}else if(StageNum == 6){
			BreakWall.transform.localPosition = new Vector3(0,1.5f,1.7f);
			BreakWall.transform.localScale = new Vector3(1f,2f,0.2f);
			// 2222 − 121 = 2101: two thousands, one hundred, no tens and one unit must be removed.
			// For example, breaking 6_1, 6_2, 6_3 and 6_7 gives 2222 → 1222 → 222 → 122 → 121.
			StageLock = 121 ;
			StageKey = 2222 ;
		}else if(StageNum == 5){

		}else if(StageNum == 4){
			// Wall10 is stretched to a height of 45. Each click in CheckItemStart removes 10 from
			// that height, and the fifth click removes the wall.
			ExitBlockActive = true ;
			BreakWall.transform.localPosition = new Vector3(-1.7f,1.5f,0);
			BreakWall.transform.localScale = new Vector3(0.2f,2f,1f);
			Wall10.transform.localScale = new Vector3(1f,45f,1f);
			StageLock = 5 ;
		}else if(StageNum == 3){
			// The int overload of Random.Range excludes its upper bound, so this yields 0 or 1. A
			// result of 1 hides 3_7 and keeps lock 1, so only 3_3 (+1) must be broken. A result of
			// 0 hides 3_6 and sets lock 10, so only 3_1 (+10) must be broken. Breaking both gives
			// 11, which matches neither.
			StageLock = Random.Range(0,2);
			if(StageLock == 1){
				StageObject.transform.FindChild("3_7").gameObject.SetActive(false);
			}else{
				StageLock = 10 ;
				StageObject.transform.FindChild("3_6").gameObject.SetActive(false);
			}
		}else if(StageNum == 2){
			StageObject.transform.FindChild("2_4").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.9f,1f));
			StageObject.transform.FindChild("2_5").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.9f,0.2f,1f));
			StageObject.transform.FindChild("2_6").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.7f,0.4f,1f));
			StageObject.transform.FindChild("2_7").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.9f,1f));
			StageObject.transform.FindChild("2_8").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.9f,1f));
			StageObject.transform.FindChild("2_9").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.9f,1f));
			StageObject.transform.FindChild("2_10").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.9f,0.2f,1f));
			StageObject.transform.FindChild("2_11").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.9f,0.2f,1f));
			StageObject.transform.FindChild("2_12").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.9f,0.2f,1f));
			StageObject.transform.FindChild("2_13").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.7f,0.4f,1f));
			StageObject.transform.FindChild("2_14").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.7f,0.4f,1f));
			StageObject.transform.FindChild("2_15").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.7f,0.4f,1f));
			// This yields 0, 1 or 2, mapped to locks 231, 213 or 132. Each lock is reached from
			// StageKey 333 by breaking blue (−100), yellow (−10) and green (−1) items. For
			// example, 213 = 333 − 100 − 20 means one blue and two yellow.
			StageLock = Random.Range(0,3);
			StageKey = 333 ;
			if(StageLock == 2){
				StageLock = 231;
				StageObject.transform.FindChild("2_0").gameObject.transform.localScale = new Vector3(0.2f,0.7f,0.1f);
				StageObject.transform.FindChild("2_1").gameObject.transform.localScale = new Vector3(0.4f,0.7f,0.1f);
				StageObject.transform.FindChild("2_2").gameObject.transform.localScale = new Vector3(0.05f,0.7f,0.1f);
			}else if(StageLock == 1){
				StageLock = 213 ;
				StageObject.transform.FindChild("2_0").gameObject.transform.localScale = new Vector3(0.2f,0.7f,0.1f);
				StageObject.transform.FindChild("2_1").gameObject.transform.localScale = new Vector3(0.05f,0.7f,0.1f);
				StageObject.transform.FindChild("2_2").gameObject.transform.localScale = new Vector3(0.4f,0.7f,0.1f);
			}else{
				StageLock = 132 ;
				StageObject.transform.FindChild("2_0").gameObject.transform.localScale = new Vector3(0.05f,0.7f,0.1f);
				StageObject.transform.FindChild("2_1").gameObject.transform.localScale = new Vector3(0.4f,0.7f,0.1f);
				StageObject.transform.FindChild("2_2").gameObject.transform.localScale = new Vector3(0.2f,0.7f,0.1f);
			}
		}else if(StageNum == 1){
			Wall7.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.2f,1f));
			// Two of 1_0 to 1_3 glow red, depending on the roll of 0, 1 or 2. The other two are
			// the ones to break: each adds 1 to StageKey, while each red one broken subtracts 1.
			StageLock = Random.Range(0,3);
			StageKey = 1000 ;
			if(StageLock == 2){
				StageObject.transform.FindChild("1_0").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
				StageObject.transform.FindChild("1_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
			}else if(StageLock == 1){
				StageObject.transform.FindChild("1_0").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
				StageObject.transform.FindChild("1_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
			}else{
				StageObject.transform.FindChild("1_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
				StageObject.transform.FindChild("1_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
			}
			StageObject.transform.FindChild("1_4").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.0f,1f));
			LastStageKey1 = false ;
		}else if(StageNum == 0){
			StageLock = 10 ;
			// Before any stage past 0 has been entered, the two 0_x items stay hidden, so the
			// progress-wiping item cannot be reached on a first play.
			if(StageLevel < 1){
				StageObject.transform.FindChild("0_1").gameObject.SetActive(false);
				StageObject.transform.FindChild("0_2").gameObject.SetActive(false);
			}
			ExitBlockActive = true ;
			BreakWall.transform.localPosition = new Vector3(0,1.5f,-1.7f);
			BreakWall.transform.localScale = new Vector3(1f,2f,0.2f);
			// Wall7 is shifted 0.05 down and left from its usual spot for this stage only; the
			// next ResetOnStart puts it back.
			Wall7.transform.localPosition = new Vector3(-0.05f,-0.05f,-2f);
		}

	}

	/// <summary>
	/// Called right after a turn sets MoveDir to 1 or 2. On stage 7 it resizes 7_0; on stage 15 it
	/// advances or resets the direction sequence and opens Wall7 when the sequence is complete.
	/// </summary>
	public void MoveStart()
	{
		if(StageNum == 7){
			if(CameraManager.MoveDir == 1){
				// MoveDir 1 grows 7_0 by 0.15 while it is under 0.6, and MoveDir 2 shrinks it by
				// 0.05 while it is over 0.1, so growing is coarse and shrinking is fine.
				if(StageObject.transform.FindChild("7_0").gameObject.transform.localScale.x < 0.6f){
					StageObject.transform.FindChild("7_0").gameObject.transform.localScale += new Vector3(0.15f,0.15f,0.15f) ;
				}
			}else if(CameraManager.MoveDir == 2){
				if(StageObject.transform.FindChild("7_0").gameObject.transform.localScale.x > 0.1f){
					StageObject.transform.FindChild("7_0").gameObject.transform.localScale -= new Vector3(0.05f,0.05f,0.05f) ;
				}
			}
			// Anything between 0.475 and 0.525 snaps to exactly 0.5, and 7_0 moves to x −1.1, z 0.
			// The exact value matters because CheckItemStart breaks 7_0 only when its scale x ==
			// 0.5. For example, 0.2 + 0.15 + 0.15 lands in the window.
			if(StageObject.transform.FindChild("7_0").gameObject.transform.localScale.x < 0.525f){
				if(StageObject.transform.FindChild("7_0").gameObject.transform.localScale.x > 0.475f){
					StageObject.transform.FindChild("7_0").gameObject.transform.localScale = new Vector3(0.5f,0.5f,0.5f) ;
					StageObject.transform.FindChild("7_0").gameObject.transform.localPosition = new Vector3(-1.1f,StageObject.transform.FindChild("7_0").gameObject.transform.localPosition.y,0) ;
				}
			}
		}

		// Runs only after 15_4 has set StageKey to −1. From −1 the first turn of either direction
		// resets the key to 0.
		if(StageNum == 15 && StageKey > -2){
			// Turning with MoveDir 2 while CurAng is 270 always restarts the sequence at 0.
			if(CameraManager.MoveDir == 2 && CameraManager.CurAng == 270){
				StageKey = 0;
			}else if(CameraManager.MoveDir == 1){
				// From 0, the sequence 2,2,2,1,2,1,1,2 counts 0→1→2→3→4→5→6→7→8 and reaches
				// StageLock 8. Any turn that does not fit the current step resets the key to 0.
				if(StageKey == 3 || StageKey == 5 || StageKey == 6){
					StageKey++ ;
				}else{
					StageKey = 0 ;
				}
			}else if(CameraManager.MoveDir == 2){
				if(StageKey == 0 || StageKey == 1 || StageKey == 2 || StageKey == 4 || StageKey == 7){
					StageKey++ ;
				}else{
					StageKey = 0 ;
				}
			}
			// Wall7's activeSelf keeps the crash and particles to a single time once the key sits
			// at 8.
			if(StageKey == StageLock && Wall7.activeSelf == true){
				audioSource.PlayOneShot(audioClipCrash);
				ExitBlockActive = false;
				Wall7.SetActive(false);
				BreakWall.GetComponent<ParticleSystem>().Play () ;
			}
			Debug.Log ("StageKey" + StageKey);
		}
	}
			
	/// <summary>
	/// Re-enables the renderer and collider on all eight stage-16 items, then disables both on the
	/// named one, so exactly one of 16_0 to 16_7 is hidden and unclickable afterwards.
	/// </summary>
	public void CheckHideStart(string itemname)
	{
		for(int i =0 ; i < 8 ; i++){
			string str = "16_" + i.ToString () ;
			StageObject.transform.FindChild(str).gameObject.GetComponent<Renderer>().enabled = true ;
			StageObject.transform.FindChild(str).gameObject.GetComponent<BoxCollider>().enabled = true ;

		}
		StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().enabled = false ;
		StageObject.transform.FindChild(itemname).gameObject.GetComponent<BoxCollider>().enabled = false ;

	}


	/// <summary>
	/// Handles a click on the item named itemname (for stages 4 and 0 the names "Wall10" and
	/// "Wall7" also come through). Each stage branch updates StageKey or moves, scales and
	/// recolours items, then opens or closes a wall. Several branches re-check their wall after
	/// every click, so a later wrong move closes it again.
	/// </summary>
	public void CheckItemStart(string itemname)
	{
		// Clicks are ignored while the stage menu is open.
		if(StagePanel.activeSelf){
			return;
		}
		if(StageNum == 24){
			if(itemname == "24_0" || itemname == "24_1" || itemname == "24_2" || itemname == "24_3"){
				// Only items still at grey blue 0.2 break. Each break counts one toward StageLock
				// 4, which also removes the outer wall.
				if(StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").b == 0.2f){
					audioSource.PlayOneShot(audioClipCrash);
					BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
					BreakItem.GetComponent<ParticleSystem>().Play () ;
					StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
					StageKey++;
				}
			}
			if(Wall1.activeSelf == true && StageLock == StageKey){
				OutWall0.SetActive(false);
				Wall1.SetActive (false);
				BreakWall.GetComponent<ParticleSystem>().Play () ;
			}
		}else if(StageNum == 23){
			// The guard stops all input once the nine tiles are lit.
			if(StageLock > StageKey){
				if(itemname == "23_1" || itemname == "23_2" || itemname == "23_3" || itemname == "23_4" || itemname == "23_5" || itemname == "23_6" || itemname == "23_7" || itemname == "23_8" || itemname == "23_9"){
					// The click counts only if the tile is still grey (green 0.2) and is the next
					// in order. For example, with StageKey 2 only 23_3 advances. Any other tile,
					// including one already lit, puts all nine back to grey and restarts from 0.
					if(StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").g == 0.2f && itemname == "23_" + (StageKey+1)){
						audioSource.PlayOneShot(audioClipClick);
						StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.8f,0.0f,1f));
						StageKey++ ;
					}else{
						audioSource.PlayOneShot(audioClipClick);
						for(int i = 0 ; i < 9 ; i++){
							string str = "23_" + (i+1) ;
							StageObject.transform.FindChild(str).gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
						}
						StageKey = 0;
					}
				}
			}
			if(Wall1.activeSelf == true && StageLock == StageKey){
				audioSource.PlayOneShot(audioClipCrash);
				Wall1.SetActive (false);
				BreakWall.GetComponent<ParticleSystem>().Play () ;
			}
		}else if(StageNum == 22){
			if(itemname == "22_0" || itemname == "22_1" || itemname == "22_2" || itemname == "22_3" || itemname == "22_4" || itemname == "22_5"){
				// Each click turns the tile 45 degrees. None of the colours given to these tiles
				// has red 1, so every click rotates.
				if(StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r != 1f){
					StageObject.transform.FindChild(itemname).gameObject.transform.localEulerAngles += new Vector3(0,45,0);
				}
				// Each tile goes grey (red 0.2) → yellow (0.4, +1) → orange (0.8) → broken (+100).
				// Three clicks on one tile therefore add 101.
				if(StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r == 0.2f){
					audioSource.PlayOneShot(audioClipClick);
					StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.4f,0.0f,1f));
					StageKey++ ;
				}else if(StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r == 0.4f){
					audioSource.PlayOneShot(audioClipClick);
					StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.8f,0.4f,0.0f,1f));
				}else if(StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r != 1f){
					audioSource.PlayOneShot(audioClipCrash);
					BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
					BreakItem.GetComponent<ParticleSystem>().Play () ;
					StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
					StageKey+=100 ;
				}
			}
			// A StageKey of exactly 6 means all six tiles are yellow and none is broken. The
			// launch of 22_6 then happens on any such click except on 22_0 or 22_1.
			if(StageKey == 6 && itemname != "22_0" && itemname != "22_1"){
				StageObject.transform.FindChild("22_6").gameObject.GetComponent<Rigidbody>().velocity += new Vector3(0,6f,0.2f) ;
			}
			if(Wall1.activeSelf == true && StageLock == StageKey){
				Wall1.SetActive (false);
			}
		}else if(StageNum == 21){
			if(itemname == "21_1"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
				StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
				if(Wall10.activeSelf == true){
					Wall10.SetActive(false);
					BreakWall.GetComponent<ParticleSystem>().Play () ;
				}
			}
		}else if(StageNum == 20){
			// Only items whose scale x (or z for 20_1 and 20_3) is above 1 react. They shrink to
			// StageKey / 5 + 0.1 in x and z; for example, a StageKey of 2 gives 0.5. Only a
			// StageKey of 5 or more gives a size above 1 again.
			if(itemname == "20_0" || itemname == "20_2"){
				if(StageObject.transform.FindChild(itemname).gameObject.transform.localScale.x > 1f){
					audioSource.PlayOneShot(audioClipClick);
					float si = StageKey/5f + 0.1f ;
					StageObject.transform.FindChild(itemname).gameObject.transform.localScale = new Vector3(si,0.2f,si);
				}
			}
			if(itemname == "20_1" || itemname == "20_3"){
				if(StageObject.transform.FindChild(itemname).gameObject.transform.localScale.z > 1f){
					audioSource.PlayOneShot(audioClipClick);
					float sj = StageKey/5f + 0.1f ;
					StageObject.transform.FindChild(itemname).gameObject.transform.localScale = new Vector3(sj,0.2f,sj);
				}
			}
		}else if(StageNum == 19){
			// Each hit adds one. The first hit moves and shrinks 19_0, the second moves it again,
			// and the third matches StageLock 3, which hides the item and opens Wall4.
			if(itemname == "19_0"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
				StageKey++;
				if(StageKey == StageLock){
					StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
					Wall4.SetActive(false);
				}else if(StageKey == 2){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(0.5f,0.7f,1.2f) ;
				}else if(StageKey == 1){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(0.4f,0.7f,0.6f) ;
					StageObject.transform.FindChild(itemname).gameObject.transform.localScale = new Vector3(0.2f,0.3f,0.2f) ;
				}
			}
			// 19_1 jumps to the opposite side in x on each hit, and 19_2 does the same along z.
			// Neither changes StageKey.
			if(itemname == "19_1"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
				if(StageObject.transform.FindChild(itemname).gameObject.transform.localPosition.x < 0){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(1.2f,1.9f,0f) ;
				}else{
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(-1.2f,1.9f,0f) ;
				}
			}
			if(itemname == "19_2"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
				if(StageObject.transform.FindChild(itemname).gameObject.transform.localPosition.z < 0){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(0,1.9f,1.2f) ;
				}else{
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(0,1.9f,-1.2f) ;
				}
			}
		}else if(StageNum == 18){
			if(itemname == "18_0"){
				audioSource.PlayOneShot(audioClipClick);
				// The nudge is random, with x in [0, 0.5] and z in [−1, 0].
				float px = Random.Range(0,0.5f);
				float py = Random.Range(-1f,0f);
				StageObject.transform.FindChild("18_0").gameObject.GetComponent<Rigidbody>().velocity += new Vector3(px,0,py) ;
				// The size cycles on each click: cube 0.3 → long in z (0.3,0.3,0.9) → long in x
				// (0.9,0.3,0.3) → cube.
				if(StageObject.transform.FindChild("18_0").gameObject.transform.localScale.x < 0.9f && StageObject.transform.FindChild("18_0").gameObject.transform.localScale.z < 0.9f){
					StageObject.transform.FindChild("18_0").gameObject.transform.localScale = new Vector3(0.3f,0.3f,0.9f);
				}else if(StageObject.transform.FindChild("18_0").gameObject.transform.localScale.z > 0.3f){
					StageObject.transform.FindChild("18_0").gameObject.transform.localScale = new Vector3(0.9f,0.3f,0.3f);
				}else if(StageObject.transform.FindChild("18_0").gameObject.transform.localScale.x > 0.3f){
					StageObject.transform.FindChild("18_0").gameObject.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
				}
			}
			// Only dimmed items (red 0.2) break. Each break counts one, and the >= test opens
			// Wall1 at 5.
			if(itemname == "18_1" || itemname == "18_2" || itemname == "18_3"){
				if(StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r == 0.2f){
					audioSource.PlayOneShot(audioClipCrash);
					BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
					BreakItem.GetComponent<ParticleSystem>().Play () ;
					StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
					StageKey++;
				}
			}
			if(Wall1.activeSelf == true && StageKey >= StageLock){
				Wall1.SetActive (false);
				BreakWall.GetComponent<ParticleSystem>().Play () ;
			}
		}else if(StageNum == 17){
			if(itemname == "17_1"){
				audioSource.PlayOneShot(audioClipClick);
				StageObject.transform.FindChild("17_1").gameObject.GetComponent<Rigidbody>().velocity += new Vector3(0,27f,4f) ;
			}
		}else if(StageNum == 16){
			// Substring(3,1) takes the one digit after "16_", so the names run from 16_0 to 16_7.
			if(itemname.Substring (0,2) == "16" && StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>()){
				audioSource.PlayOneShot(audioClipClick);
				TempColor = StageObject.transform.FindChild(itemname).gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor") ;
				// The hidden slot ("16_" + StageKey) takes the clicked item's colour. Then the
				// clicked item becomes the hidden one by index and is hidden on the next frame
				// through HideActive, so colours shift from slot to slot.
				StageObject.transform.FindChild("16_" + StageKey).gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", TempColor);
				StageKey = int.Parse(itemname.Substring (3,1)) ;
				HideActive = true ;
			}
			// Wall10 opens only while 16_0, 16_1, 16_4 and 16_5 all have red 0.8 (gold), and it
			// returns as soon as any of them loses it.
			if(StageObject.transform.FindChild("16_0").gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r == 0.8f){
				if(StageObject.transform.FindChild("16_1").gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r == 0.8f){
					if(StageObject.transform.FindChild("16_4").gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r == 0.8f){
						if(StageObject.transform.FindChild("16_5").gameObject.GetComponent<Renderer>().material.GetColor ("_EmissionColor").r == 0.8f){
							Wall10.SetActive(false);
						}else{
							if(Wall10.activeSelf == false){
								Wall10.SetActive(true);
							}
						}
					}else{
						if(Wall10.activeSelf == false){
							Wall10.SetActive(true);
						}
					}
				}else{
					if(Wall10.activeSelf == false){
						Wall10.SetActive(true);
					}
				}
			}else{
				if(Wall10.activeSelf == false){
					Wall10.SetActive(true);
				}
			}
		}else if(StageNum == 15){
			// Showing 15_5 and setting StageKey to −1 unlocks the turn sequence in MoveStart.
			if(itemname == "15_4"){
				audioSource.PlayOneShot(audioClipClick);
				StageObject.transform.FindChild("15_5").gameObject.GetComponent<Renderer>().enabled = true;
				StageKey = -1 ;
			}
		}else if(StageNum == 14){
			if(itemname == "14_0" ||  itemname == "14_3"||  itemname == "14_4" || itemname == "14_5" ||  itemname == "14_6" || itemname == "14_8"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
				StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
				StageKey++;
				// Breaking 14_8 forces StageKey to 8. Gravity on 14_10 therefore starts only if
				// five of the other breakables fall before 14_8 does, since later counts continue
				// from 9 and never hit 5.
				if(itemname == "14_8"){
					StageKey = 8 ;
				}
				if(StageKey == 5){
					StageObject.transform.FindChild("14_10").gameObject.GetComponent<Rigidbody>().useGravity = true;
				}
			}
			if(itemname == "14_1" || itemname == "14_2" || itemname == "14_7" || itemname == "14_9"){
				audioSource.PlayOneShot(audioClipClick);
				// The four linked pieces turn blue and Wall7 opens only when 14_7's local y is
				// between 0.9 and 1 and 14_9's x is between 0.15 and 0.25 at the moment of a
				// click.
				if(StageObject.transform.FindChild("14_7").gameObject.transform.localPosition.y > 0.9f && StageObject.transform.FindChild("14_7").gameObject.transform.localPosition.y < 1f ){
					if(StageObject.transform.FindChild("14_9").gameObject.transform.localPosition.x > 0.15f && StageObject.transform.FindChild("14_9").gameObject.transform.localPosition.x < 0.25f ){
						StageObject.transform.FindChild("14_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.4f,1.0f,1f));
						StageObject.transform.FindChild("14_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.4f,1.0f,1f));
						StageObject.transform.FindChild("14_7").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.4f,1.0f,1f));
						StageObject.transform.FindChild("14_9").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.4f,1.0f,1f));
						Wall7.SetActive(false);
					}
				}
			}
		}else if(StageNum == 13){   
			if(itemname == "13_0"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
				StageKey++;
				if(StageKey == StageLock){
					StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
					Wall7.SetActive(false);
				}else if(StageKey == 2){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(1.3f,1f,0.4f) ;
				}else if(StageKey == 1){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(-0.9f,0.55f,0.4f) ;
				}
			}
		}else if(StageNum == 12){
			// The four controls move 12_4 in 0.3 steps, limited by x < 1.2, y < 2.1, x > −1.2 and
			// y > 0.9.
			if(itemname == "12_0"){
				if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.x < 1.2f){
					audioSource.PlayOneShot(audioClipClick);
					StageObject.transform.FindChild("12_4").gameObject.transform.localPosition += new Vector3(0.3f,0f,0f) ;
				}
			}
			if(itemname == "12_1"){
				if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.y < 2.1f){
					audioSource.PlayOneShot(audioClipClick);
					StageObject.transform.FindChild("12_4").gameObject.transform.localPosition += new Vector3(0f,0.3f,0f) ;
				}
			}
			if(itemname == "12_2"){
				if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.x > -1.2f){
					audioSource.PlayOneShot(audioClipClick);
					StageObject.transform.FindChild("12_4").gameObject.transform.localPosition -= new Vector3(0.3f,0f,0f) ;
				}
			}
			if(itemname == "12_3"){
				if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.y > 0.9f){
					audioSource.PlayOneShot(audioClipClick);
					StageObject.transform.FindChild("12_4").gameObject.transform.localPosition -= new Vector3(0f,0.3f,0f) ;
				}
			}
			// Wall4 opens while 12_4 sits with y in (1.1, 1.3) and x in (−0.7, −0.5), for example
			// at (−0.6, 1.2). The open windows tolerate float drift from the repeated 0.3 steps.
			if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.y > 1.1f){
				if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.y < 1.3f){
					if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.x > -0.7f){
						if(StageObject.transform.FindChild("12_4").gameObject.transform.localPosition.x < -0.5f){
							Wall4.SetActive(false);
						}else{
							if(Wall4.activeSelf == false){
								Wall4.SetActive(true);
							}
						}
					}else{
						if(Wall4.activeSelf == false){
							Wall4.SetActive(true);
						}
					}
				}else{
					if(Wall4.activeSelf == false){
						Wall4.SetActive(true);
					}
				}
			}else{
				if(Wall4.activeSelf == false){
					Wall4.SetActive(true);
				}
			}
		}else if(StageNum == 11){
			// Switches must be pressed in the order 0, 1, 2, 3. Each correct press turns one green
			// and advances StageKey.
			if(itemname == "11_0" && StageKey < 1){
				audioSource.PlayOneShot(audioClipClick);
				StageKey++;
				StageObject.transform.FindChild("11_0").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.9f,0.2f,1f));
			}else if(itemname == "11_1" && StageKey == 1){
				audioSource.PlayOneShot(audioClipClick);
				StageKey++;
				StageObject.transform.FindChild("11_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.9f,0.2f,1f));
			}else if(itemname == "11_2" && StageKey == 2){
				audioSource.PlayOneShot(audioClipClick);
				StageKey++;
				StageObject.transform.FindChild("11_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.9f,0.2f,1f));
			}else if(itemname == "11_3" && StageKey == 3){
				audioSource.PlayOneShot(audioClipClick);
				StageKey++;
				StageObject.transform.FindChild("11_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.9f,0.2f,1f));
			}else if(itemname == "11_0" || itemname == "11_1" ||  itemname == "11_2" || itemname == "11_3"){
				// Any out-of-order press, including 11_0 pressed again after the sequence is done,
				// turns all four grey and restarts at 0. That also closes Wall7 again below.
				StageKey = 0;
				StageObject.transform.FindChild("11_0").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
				StageObject.transform.FindChild("11_1").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
				StageObject.transform.FindChild("11_2").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
				StageObject.transform.FindChild("11_3").gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
			}
			if(StageLock == StageKey){
				Wall7.SetActive(false);
			}else{
				if(Wall7.activeSelf == false){
					Wall7.SetActive(true);
				}
			}
		}else if(StageNum == 10){
			// Each bar's own height cycles 4 → 3 → 2 → 4 and nudges its neighbours. 10_0 lowers
			// 10_1, 10_1 raises 10_0 and lowers 10_2, and 10_2 raises 10_0. For example, clicking
			// 10_2 from (2,3,4) gives (3,3,3).
			if(itemname == "10_0"){
				audioSource.PlayOneShot(audioClipClick);
				if(StageObject.transform.FindChild("10_0").gameObject.transform.localScale.y > 3.5f){
					StageObject.transform.FindChild("10_0").gameObject.transform.localScale = new Vector3(0.3f,3f,0.2f);
				}else if(StageObject.transform.FindChild("10_0").gameObject.transform.localScale.y > 2.5f){
					StageObject.transform.FindChild("10_0").gameObject.transform.localScale = new Vector3(0.3f,2f,0.2f);
				}else{
					StageObject.transform.FindChild("10_0").gameObject.transform.localScale = new Vector3(0.3f,4f,0.2f);
				}
				StageObject.transform.FindChild("10_1").gameObject.transform.localScale -= new Vector3(0,1f,0);
			}
			if(itemname == "10_1"){
				audioSource.PlayOneShot(audioClipClick);
				if(StageObject.transform.FindChild("10_1").gameObject.transform.localScale.y > 3.5f){
					StageObject.transform.FindChild("10_1").gameObject.transform.localScale = new Vector3(0.3f,3f,0.2f);
				}else if(StageObject.transform.FindChild("10_1").gameObject.transform.localScale.y > 2.5f){
					StageObject.transform.FindChild("10_1").gameObject.transform.localScale = new Vector3(0.3f,2f,0.2f);
				}else{
					StageObject.transform.FindChild("10_1").gameObject.transform.localScale = new Vector3(0.3f,4f,0.2f);
				}
				StageObject.transform.FindChild("10_0").gameObject.transform.localScale += new Vector3(0,1f,0);
				StageObject.transform.FindChild("10_2").gameObject.transform.localScale -= new Vector3(0,1f,0);
			}
			if(itemname == "10_2"){
				audioSource.PlayOneShot(audioClipClick);
				if(StageObject.transform.FindChild("10_2").gameObject.transform.localScale.y > 3.5f){
					StageObject.transform.FindChild("10_2").gameObject.transform.localScale = new Vector3(0.3f,3f,0.2f);
				}else if(StageObject.transform.FindChild("10_2").gameObject.transform.localScale.y > 2.5f){
					StageObject.transform.FindChild("10_2").gameObject.transform.localScale = new Vector3(0.3f,2f,0.2f);
				}else{
					StageObject.transform.FindChild("10_2").gameObject.transform.localScale = new Vector3(0.3f,4f,0.2f);
				}
				StageObject.transform.FindChild("10_0").gameObject.transform.localScale += new Vector3(0,1f,0);
			}
			// Heights wrap around: a neighbour pushed to 5 (over 4.5) becomes 2, and one pushed to
			// 1 (under 1.5) becomes 4. Then every bar at 4 glows green.
			for(int i = 0 ; i < 3 ; i++){
				if(StageObject.transform.FindChild("10_" +i).gameObject.transform.localScale.y > 4.5f){
					StageObject.transform.FindChild("10_" +i).gameObject.transform.localScale = new Vector3(0.3f,2f,0.2f);
				}
				if(StageObject.transform.FindChild("10_" +i).gameObject.transform.localScale.y < 1.5f){
					StageObject.transform.FindChild("10_" +i).gameObject.transform.localScale = new Vector3(0.3f,4f,0.2f);
				}
				if(StageObject.transform.FindChild("10_" +i).gameObject.transform.localScale.y > 3.5f){
					StageObject.transform.FindChild("10_" +i).gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.4f,0.8f,0.0f,1f));
				}else{
					StageObject.transform.FindChild("10_" +i).gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
				}
			}
			// Wall10 opens only while all three bars are at height 4.
			if(StageObject.transform.FindChild("10_0").gameObject.transform.localScale.y > 3.5f){
				if(StageObject.transform.FindChild("10_1").gameObject.transform.localScale.y > 3.5f){
					if(StageObject.transform.FindChild("10_2").gameObject.transform.localScale.y > 3.5f){
						Wall10.SetActive(false);
					}else{
						if(Wall10.activeSelf == false){
							Wall10.SetActive(true);
						}
					}
				}else{
					if(Wall10.activeSelf == false){
						Wall10.SetActive(true);
					}
				}
			}else{
				if(Wall10.activeSelf == false){
					Wall10.SetActive(true);
				}
			}
		}else if(StageNum == 9){
			// Same three-hit pattern as stage 19: two moves, then the item is hidden and Wall10
			// opens at StageLock 3.
			if(itemname == "9_0"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
				StageKey++;
				if(StageKey == StageLock){
					StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
					Wall10.SetActive(false);
				}else if(StageKey == 2){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(1.3f,2f,-0.4f) ;
				}else if(StageKey == 1){
					StageObject.transform.FindChild(itemname).gameObject.transform.localPosition = new Vector3(0.3f,1.4f,-1.3f) ;
				}
			}
		}else if(StageNum == 8){
			// Each piece cycles through four (y,z) shapes: (H,0.2) → (0.2,0.2) → (0.2,H) → (H,H) →
			// (H,0.2), with H being 0.7, 0.8 and 0.6 for 8_3, 8_4 and 8_5. The exact comparisons
			// work because only these set values are ever assigned.
			if(itemname == "8_3"){
				audioSource.PlayOneShot(audioClipClick);
				if(StageObject.transform.FindChild("8_3").gameObject.transform.localScale.y == 0.7f && StageObject.transform.FindChild("8_3").gameObject.transform.localScale.z == 0.2f){
					StageObject.transform.FindChild("8_3").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
				}else if(StageObject.transform.FindChild("8_3").gameObject.transform.localScale.y == 0.2f && StageObject.transform.FindChild("8_3").gameObject.transform.localScale.z == 0.2f){
					StageObject.transform.FindChild("8_3").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.7f);
				}else if(StageObject.transform.FindChild("8_3").gameObject.transform.localScale.y == 0.2f && StageObject.transform.FindChild("8_3").gameObject.transform.localScale.z == 0.7f){
					StageObject.transform.FindChild("8_3").gameObject.transform.localScale = new Vector3(0.2f,0.7f,0.7f);
				}else if(StageObject.transform.FindChild("8_3").gameObject.transform.localScale.y == 0.7f && StageObject.transform.FindChild("8_3").gameObject.transform.localScale.z == 0.7f){
					StageObject.transform.FindChild("8_3").gameObject.transform.localScale = new Vector3(0.2f,0.7f,0.2f);
				}
			}else if(itemname == "8_4"){
				audioSource.PlayOneShot(audioClipClick);
				if(StageObject.transform.FindChild("8_4").gameObject.transform.localScale.y == 0.8f && StageObject.transform.FindChild("8_4").gameObject.transform.localScale.z == 0.2f){
					StageObject.transform.FindChild("8_4").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
				}else if(StageObject.transform.FindChild("8_4").gameObject.transform.localScale.y == 0.2f && StageObject.transform.FindChild("8_4").gameObject.transform.localScale.z == 0.2f){
					StageObject.transform.FindChild("8_4").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.8f);
				}else if(StageObject.transform.FindChild("8_4").gameObject.transform.localScale.y == 0.2f && StageObject.transform.FindChild("8_4").gameObject.transform.localScale.z == 0.8f){
					StageObject.transform.FindChild("8_4").gameObject.transform.localScale = new Vector3(0.2f,0.8f,0.8f);
				}else if(StageObject.transform.FindChild("8_4").gameObject.transform.localScale.y == 0.8f && StageObject.transform.FindChild("8_4").gameObject.transform.localScale.z == 0.8f){
					StageObject.transform.FindChild("8_4").gameObject.transform.localScale = new Vector3(0.2f,0.8f,0.2f);
				}
			}else if(itemname == "8_5"){
				audioSource.PlayOneShot(audioClipClick);
				if(StageObject.transform.FindChild("8_5").gameObject.transform.localScale.y == 0.6f && StageObject.transform.FindChild("8_5").gameObject.transform.localScale.z == 0.2f){
					StageObject.transform.FindChild("8_5").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
				}else if(StageObject.transform.FindChild("8_5").gameObject.transform.localScale.y == 0.2f && StageObject.transform.FindChild("8_5").gameObject.transform.localScale.z == 0.2f){
					StageObject.transform.FindChild("8_5").gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.6f);
				}else if(StageObject.transform.FindChild("8_5").gameObject.transform.localScale.y == 0.2f && StageObject.transform.FindChild("8_5").gameObject.transform.localScale.z == 0.6f){
					StageObject.transform.FindChild("8_5").gameObject.transform.localScale = new Vector3(0.2f,0.6f,0.6f);
				}else if(StageObject.transform.FindChild("8_5").gameObject.transform.localScale.y == 0.6f && StageObject.transform.FindChild("8_5").gameObject.transform.localScale.z == 0.6f){
					StageObject.transform.FindChild("8_5").gameObject.transform.localScale = new Vector3(0.2f,0.6f,0.2f);
				}
			}
			// Solved state: 8_3 at (0.7,0.2), 8_4 at (0.2,0.8) and 8_5 at (0.6,0.2). From the
			// starting shapes that takes one click on 8_3, one on 8_4 and two on 8_5.
			if(StageObject.transform.FindChild("8_3").gameObject.transform.localScale.y == 0.7f && StageObject.transform.FindChild("8_4").gameObject.transform.localScale.z == 0.8f && StageObject.transform.FindChild("8_5").gameObject.transform.localScale.y == 0.6f
				&& StageObject.transform.FindChild("8_3").gameObject.transform.localScale.z == 0.2f && StageObject.transform.FindChild("8_4").gameObject.transform.localScale.y == 0.2f && StageObject.transform.FindChild("8_5").gameObject.transform.localScale.z == 0.2f){
				StageObject.transform.FindChild("8_2").gameObject.transform.localPosition = new Vector3(1.5f,0.8f,1) ;
				Wall1.SetActive(false);
			}else{
				if(Wall1.activeSelf == false){
					StageObject.transform.FindChild("8_2").gameObject.transform.localPosition = new Vector3(0.5f,0.8f,1) ;
					Wall1.SetActive(true);
				}
			}
		}else if(StageNum == 7){
			// Breaks only at exactly 0.5, the value the stage-7 turns in MoveStart snap to.
			if(itemname == "7_0"){
				if(StageObject.transform.FindChild("7_0").gameObject.transform.localScale.x == 0.5f){
					audioSource.PlayOneShot(audioClipCrash);
					StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
					BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
					BreakItem.GetComponent<ParticleSystem>().Play () ;
					Wall1.SetActive(false);
				}
			}
		}else if(StageNum == 6){
			// Removes one digit's worth from 2222 per item: 6_1 and 6_2 take 1000, 6_3 and 6_4
			// take 100, 6_5 and 6_6 take 10, and 6_7 and 6_8 take 1.
			if(itemname == "6_1" || itemname == "6_2" || itemname == "6_3" || itemname == "6_4" || itemname == "6_5" || itemname == "6_6" || itemname == "6_7" || itemname == "6_8"){
				audioSource.PlayOneShot(audioClipCrash);
				StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				BreakItem.GetComponent<ParticleSystemRenderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
				if(itemname == "6_1" || itemname == "6_2"){
					StageKey-=1000 ;
				}
				if(itemname == "6_3" || itemname == "6_4"){
					StageKey-=100 ;
				}
				if(itemname == "6_5" || itemname == "6_6"){
					StageKey-=10 ;
				}
				if(itemname == "6_7" || itemname == "6_8"){
					StageKey-- ;
				}
				BreakItem.GetComponent<ParticleSystem>().Play () ;
			}
			// Breaking anything past the target, such as 6_8 after reaching 121 (giving 120),
			// makes the key differ again and Wall1 reappears.
			if(StageLock == StageKey && Wall1.activeSelf == true){
				Wall1.SetActive(false);
				BreakWall.GetComponent<ParticleSystem>().Play () ;
			}else if(StageLock != StageKey && Wall1.activeSelf == false){
				Wall1.SetActive(true);
			}
		}else if(StageNum == 5){
			// 5_4 lowers each of 5_0 to 5_3 by 0.1. A block already below 0.6 is instead put back
			// at (1.1, 0.85, 0), which also resets its x and z.
			if(itemname == "5_4"){
				audioSource.PlayOneShot(audioClipClick);
				for(int i = 0 ; i < 4 ; i++){
					string str = "5_" + i ;
					if(StageObject.transform.FindChild(str).gameObject.transform.localPosition.y < 0.6f){
						StageObject.transform.FindChild(str).gameObject.transform.localPosition = new Vector3(1.1f,0.85f,0f) ;
					}else{
						StageObject.transform.FindChild(str).gameObject.transform.localPosition -= new Vector3(0,0.1f,0) ;
					}
				}
			}
			// 5_5 reflects the blocks: any below 0.6 rise by 0.3, any above 0.8 drop by 0.3, and
			// those in between stay.
			if(itemname == "5_5"){
				audioSource.PlayOneShot(audioClipClick);
				for(int i = 0 ; i < 4 ; i++){
					string str = "5_" + i ;
					if(StageObject.transform.FindChild(str).gameObject.transform.localPosition.y < 0.6f){
						StageObject.transform.FindChild(str).gameObject.transform.localPosition += new Vector3(0,0.3f,0) ;
					}else if(StageObject.transform.FindChild(str).gameObject.transform.localPosition.y > 0.8f){
						StageObject.transform.FindChild(str).gameObject.transform.localPosition -= new Vector3(0,0.3f,0) ;
					}
				}
			}
			// Wall1 is open only while 5_3 is below 0.6, 5_2 is in (0.6, 0.7), 5_1 is in (0.7,
			// 0.8) and 5_0 is above 0.8. Every click re-sets the wall either way.
			if(StageObject.transform.FindChild("5_3").gameObject.transform.localPosition.y < 0.6f){
				if(StageObject.transform.FindChild("5_2").gameObject.transform.localPosition.y < 0.7f && StageObject.transform.FindChild("5_2").gameObject.transform.localPosition.y > 0.6f){
					if(StageObject.transform.FindChild("5_1").gameObject.transform.localPosition.y < 0.8f && StageObject.transform.FindChild("5_1").gameObject.transform.localPosition.y > 0.7f){
						if(StageObject.transform.FindChild("5_0").gameObject.transform.localPosition.y > 0.8f){
							Wall1.SetActive(false);
						}else{
							Wall1.SetActive(true);
						}
					}else{
						Wall1.SetActive(true);
					}
				}else{
					Wall1.SetActive(true);
				}
			}else{
				Wall1.SetActive(true);
			}
		}else if(StageNum == 4){
			// Each hit adds one and removes 10 from Wall10's height: 45 → 35 → 25 → 15 → 5. The
			// fifth hit reaches StageLock 5 and removes the wall instead of shrinking it.
			if(itemname == "Wall10"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakWall.GetComponent<ParticleSystem>().Play () ;
				StageKey++;
				if(StageKey >= StageLock){
					ExitActive = false;
					Wall10.SetActive(false);
					ExitBlockActive = false;
				}else{
					Wall10.transform.localScale -= new Vector3(0f,10f,0f);
				}
			}
		}else if(StageNum == 3){
			// 3_1 adds 10 and 3_3 adds 1, matching the two possible locks rolled in ResetOnStart.
			if(itemname == "3_1" || itemname == "3_3"){
				audioSource.PlayOneShot(audioClipCrash);
				StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				if(itemname == "3_1"){
					StageKey+=10 ;
				}
				if(itemname == "3_3"){
					StageKey++ ;
				}
				BreakItem.GetComponent<ParticleSystem>().Play () ;
			}
			if(StageLock == StageKey){
				Wall7.SetActive(false);
			}else{
				if(Wall7.activeSelf == false){
					Wall7.SetActive(true);
				}
			}
		}else if(StageNum == 2){
			if(itemname == "2_7" || itemname == "2_8" || itemname == "2_9" || itemname == "2_10" || itemname == "2_11" || itemname == "2_12" || itemname == "2_13" || itemname == "2_14" || itemname == "2_15"){
				audioSource.PlayOneShot(audioClipCrash);
				StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				// The break particles take the colour group of the broken item, and the group sets
				// how much is taken from StageKey. For example, with lock 213, breaking 2_7, then
				// 2_10, then 2_11 gives 333 → 233 → 223 → 213.
				if(itemname == "2_7" || itemname == "2_8" || itemname == "2_9"){
					BreakItem.GetComponent<ParticleSystemRenderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.9f,1f));
					StageKey-=100 ;
				}
				if(itemname == "2_10" || itemname == "2_11" || itemname == "2_12"){
					BreakItem.GetComponent<ParticleSystemRenderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.9f,0.2f,1f));
					StageKey-=10 ;
				}
				if(itemname == "2_13" || itemname == "2_14" || itemname == "2_15"){
					BreakItem.GetComponent<ParticleSystemRenderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.7f,0.4f,1f));
					StageKey-- ;
				}
				BreakItem.GetComponent<ParticleSystem>().Play () ;
			}
			if(StageLock == StageKey){
				Wall7.SetActive(false);
			}else{
				if(Wall7.activeSelf == false){
					Wall7.SetActive(true);
				}
			}
		}else if(StageNum == 1){
			if(itemname == "1_0" || itemname == "1_1" || itemname == "1_2" || itemname == "1_3"){
				audioSource.PlayOneShot(audioClipCrash);
				StageObject.transform.FindChild(itemname).gameObject.SetActive(false);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				// These are the two unlit items for each roll. For example, with lock 2 the red
				// items are 1_0 and 1_2, so 1_1 and 1_3 count up.
				if(StageLock == 2 && itemname == "1_1" || StageLock == 2 && itemname == "1_3" || StageLock == 1 && itemname == "1_1" || StageLock == 1 && itemname == "1_2" || StageLock == 0 && itemname == "1_0" || StageLock == 0 && itemname == "1_2" ){
					BreakItem.GetComponent<ParticleSystemRenderer>().material.SetColor ("_EmissionColor", new Color(0.2f,0.2f,0.2f,1f));
					BreakItem.GetComponent<ParticleSystem>().Play () ;
					StageKey++;
				}
				if(StageLock == 2 && itemname == "1_0" || StageLock == 2 && itemname == "1_2" || StageLock == 1 && itemname == "1_0" || StageLock == 1 && itemname == "1_3" || StageLock == 0 && itemname == "1_1" || StageLock == 0 && itemname == "1_3" ){
					BreakItem.GetComponent<ParticleSystemRenderer>().material.SetColor ("_EmissionColor", new Color(0.9f,0.2f,0.2f,1f));
					BreakItem.GetComponent<ParticleSystem>().Play () ;
					StageKey--;
				}
				// Both unlit items must fall without any red one: 1000 + 2 = 1002 opens Wall7. One
				// red break first gives 999, and after both unlit ones only 1001, which keeps it
				// shut.
				if(StageKey > 1001){
					Wall7.SetActive(false);
				}else{
					if(Wall7.activeSelf == false){
						Wall7.SetActive(true);
					}
				}				
			}
		}else if(StageNum == 0){
			// Ten hits on 0_2 (StageLock 10) trigger the check below.
			if(itemname == "0_2"){
				audioSource.PlayOneShot(audioClipCrash);
				BreakItem.transform.localPosition = StageObject.transform.FindChild(itemname).gameObject.transform.localPosition ;
				StageKey++ ;
				BreakItem.GetComponent<ParticleSystem>().Play () ;
			}
			// Once reached, saved progress is wiped. StageLevel and StageNum are saved as 0, both
			// 0_x items are hidden and the menu button disappears. This re-runs on every later
			// stage-0 click while StageKey stays at 10 or more.
			if(StageLock <= StageKey){
				StageLevel = 0 ;
				StageNum = 0;
				PlayerPrefs.SetInt("StageNum",StageNum);
				PlayerPrefs.SetInt("StageLevel",StageLevel);
				StageObject.transform.FindChild("0_1").gameObject.SetActive(false);
				StageObject.transform.FindChild("0_2").gameObject.SetActive(false);
				MenuBtn.SetActive(false);
			}
			if(itemname == "Wall7"){
				audioSource.PlayOneShot(audioClipCrash);
				ExitBlockActive = false;
				Wall7.SetActive(false);
				BreakWall.GetComponent<ParticleSystem>().Play () ;
			}
		}
	}

	/// <summary>
	/// Toggles the stage menu and link panel together. Closing the menu raises the interstitial
	/// counter on GoogleMobileAdsScript, except on stage 13. On stage 13, opening the menu shows
	/// 13_0 and closing it hides 13_0 again.
	/// </summary>
	public void MenuOnStart()
	{
		audioSource.PlayOneShot(audioClip);
		if(StagePanel.activeSelf){
			LinkPanel.SetActive(false);
			StagePanel.SetActive(false);
			if(StageNum == 13){
				StageObject.transform.FindChild("13_0").gameObject.GetComponent<Renderer>().enabled = false;
			}else{
				GoogleMobileAdsScript.InterstitialNum++ ;
			}
		}else{
			LinkPanel.SetActive(true);
			StagePanel.SetActive(true);	
			if(StageNum == 13){
				StageObject.transform.FindChild("13_0").gameObject.GetComponent<Renderer>().enabled = true;
			}
		}
	}
	/// <summary>
	/// Each of these button handlers opens the same external page through Application.OpenURL.
	/// </summary>
	public void GoToAppBB()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=OBLEVIA");
	}
	public void GoToAppER1()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=OBLEVIA");
	}
	public void GoToAppER2()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=OBLEVIA");
	}
	public void GoToAppER3()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=OBLEVIA");
	}
		
	public void OwnAdStart()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=OBLEVIA");
	}

	/// <summary>
	/// Starts the coroutine by name, so the string must match the method name WaitSS exactly.
	/// </summary>
	public void OnShareBtn()
	{
		audioSource.PlayOneShot(audioClip);
		StartCoroutine("WaitSS");
	}

	IEnumerator WaitSS()
	{
		// On mobile, Unity writes a plain file name under persistentDataPath, which is the path
		// rebuilt for the share call below.
		Application.CaptureScreenshot("image.png");
			// The capture is written after the call returns, so the half-second wait gives the
			// file time to exist before SocialConnector.Share reads it.
			yield return new WaitForSeconds (0.5f);
			SocialConnector.Share(" #SimpleEscape", "https://itunes.apple.com/us/app/simple-escape/idYOUR_APP_ID?ls=1&mt=8", Application.persistentDataPath + "/image.png");
		
	}

}
