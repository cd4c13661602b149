/*
 * Controls the player in the gameplay scene: it sets up the selected level, turns touch and
 * keyboard input into velocity and turning, picks movement animations, marks people tagged
 * TargetMan on screen, and handles the pause, retry, next-level and quit buttons. FixedUpdate
 * reads the axes into str and spd, which Update then uses for steering and animation. Runs are
 * timed by runFlag with currRunSeconds, and jumps by the JumpAction coroutine; both change the
 * speed set in FixedUpdate. Shared state lives in globalInfo: LevelEnd stops input, and groundFlag
 * follows contact with Plane objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using globalInfo = GameGlobalInfo.GlobalInfo;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Length in seconds of one run burst started by RunPlayer; currRunSeconds counts down from it.
	/// </summary>
	const float runSeconds = 0.7f;
	public GameObject[] levelSets;
	public Transform[] playerStartPositions;
	
	public Transform scorePos1;
	public Transform scorePos2;
	
	public GameObject swimmanScorePos;
	public GameObject boatmanScorePos;
	public GameObject yachtmanScorePos;
	public GameObject beachmanScorePos;
	public GameObject housemanScorePos;
	
	public UILabel swimmanScore;
	public UILabel boatmanScore;
	public UILabel yachtmanScore;
	public UILabel beachmanScore;
	public UILabel housemanScore;
	
	public TouchController myTouchController;
	
	public GameObject uiControlls;
	public GameObject pauseWin;
	public GameObject exitWin;
	public GameObject FailedWin;
	public UILabel LevelLabel;
	
	public Animation playerAnimation;
	public GameObject waterParticle;
	
	public UISlider timeSlider;
	public AudioClip playerVoice;
	public AudioSource gameAudioSource; 
	
	public AudioClip breakSound;
	
	RaycastHit hit;
	/// <summary>
	/// Farthest distance at which OnGUI still draws a target marker.
	/// </summary>
	float DistanceSee = 5000;
	float str, spd;
	public float forwardSpeed = 800.0f;
	public float forwardRunSpeed = 3500.0f;
	Vector3 dir = new Vector3(0, 0, 0);
	bool jumpFlag;
	bool runFlag;
	float currRunSeconds = runSeconds;
	public GameObject CongratWin;
	public GameObject fadePlane;
	public Texture2D TargetTexture;
	Vector2 enemyTargetSize;
	
	CharacterController charact;
	GameObject[] objs;
	
	Vector3 screenPos;
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	// Use this for initialization
	void Start () {
		// Both marker sides scale with screen width, which keeps the texture's aspect ratio; a
		// 64×64 texture on a 1280-wide screen comes out about 49×49 pixels.
		enemyTargetSize.x = Screen.width * TargetTexture.width * 0.0006f;
		enemyTargetSize.y = Screen.width * TargetTexture.height * 0.0006f;

		StartLevel();
	}
	
	/// <summary>
	/// Called from Start. Expects selLevelNo to index levelSets, playerStartPositions and the
	/// kill-target arrays, and sets the state to Ingame with ground contact cleared.
	/// </summary>
	public void StartLevel() {
		googleAnalytics.LogScreen("SharkSimulator_" + globalInfo.selLevelNo);
		Chartboost.showInterstitial(CBLocation.Default);
		globalInfo.gameState = globalInfo.enumGameState.Ingame;
		globalInfo.groundFlag = false;
		if(globalInfo.soundFlag) {
			AudioListener.volume = 1;
			gameAudioSource.Play();
		}
		
		// Clears any zero time scale left over from a pause, win or failure.
		Time.timeScale = 1;
		
		timeSlider.value = 1;
		myTouchController.gameObject.SetActive(true);
		uiControlls.SetActive(true);
		
		levelSets[globalInfo.selLevelNo].SetActive(true);
		transform.position = playerStartPositions[globalInfo.selLevelNo].position;
		transform.localRotation = playerStartPositions[globalInfo.selLevelNo].rotation;
		
		// Every level index takes the same steps: only the boat score panel is shown, at
		// scorePos1, with a count of 0.
		if (globalInfo.selLevelNo == 0) {
			boatmanScorePos.transform.position = scorePos1.position;			

			boatmanScorePos.SetActive(true);
			boatmanScore.text = globalInfo.boatmanKills[globalInfo.selLevelNo] + " / 0";
		} else if (globalInfo.selLevelNo == 1) {
			boatmanScorePos.transform.position = scorePos1.position;

			boatmanScorePos.SetActive(true);
			boatmanScore.text = globalInfo.boatmanKills[globalInfo.selLevelNo] + " / 0";
		} else if (globalInfo.selLevelNo == 2) {
			boatmanScorePos.transform.position = scorePos1.position;

			boatmanScorePos.SetActive(true);
			boatmanScore.text = globalInfo.boatmanKills[globalInfo.selLevelNo] + " / 0";
		} else if (globalInfo.selLevelNo == 3) {
			boatmanScorePos.transform.position = scorePos1.position;
			
			boatmanScorePos.SetActive(true);
			boatmanScore.text = globalInfo.boatmanKills[globalInfo.selLevelNo] + " / 0";
		} else {
			boatmanScorePos.transform.position = scorePos1.position;
			
			boatmanScorePos.SetActive(true);
			boatmanScore.text = globalInfo.boatmanKills[globalInfo.selLevelNo] + " / 0";
		}
		
		timeSlider.value = 1;
		// KillScript drains the slider at a rate set by currTimes, which is reset to initTimeLimit
		// each level.
		globalInfo.currTimes = globalInfo.initTimeLimit;
		StartCoroutine("LevelNumShow");
	}
	
	void FixedUpdate() {
		// After a win or failure, input is no longer read and velocity is no longer set here.
		if(globalInfo.gameState == globalInfo.enumGameState.LevelEnd) 
			return;
		
		str = myTouchController.GetAxis("Horizontal");
		spd = myTouchController.GetAxis("Vertical");
	
		KeyboardInput();
		
		// A run lasts runSeconds of physics time, which is 35 steps at a 0.02-second fixed step.
		// The walk clip then returns to normal speed and the timer resets for the next run.
		if(runFlag) {
			if(currRunSeconds > 0) {
				currRunSeconds -= Time.deltaTime;
			} else {
				playerAnimation.CrossFade("PlayerWalk");
				playerAnimation["PlayerWalk"].speed = 1;
				runFlag = false;
				currRunSeconds = runSeconds;
			}
		}
		
		// The splash is hidden when both axes are zero or while on the ground.
		if(spd == 0 && str == 0 || globalInfo.groundFlag) {
			waterParticle.SetActive(false);
		} else {
			waterParticle.SetActive(true);
		}
		
		// A jump ignores the vertical axis and moves at full forward speed. A run with no vertical
		// input still moves forward at run speed because spd becomes 1.
		if(jumpFlag) {
			if(runFlag)
				rigidbody.velocity = transform.forward * forwardRunSpeed;
			else
				rigidbody.velocity = transform.forward * forwardSpeed;
		} else {
			if(runFlag) {
				if(spd == 0) spd = 1;
				rigidbody.velocity = transform.forward * forwardRunSpeed * spd;
			} else {
				rigidbody.velocity = transform.forward * forwardSpeed * spd;
			}
		}
	}
	
	void Update() {
		Vector3 rayOrigin = transform.position;
		Vector3 dirRight = transform.TransformDirection(Vector3.right);
		
		// When an object tagged Block_R lies within 2 units to the right, the player is pushed
		// back at 3 units per second, and steering and animation are skipped for that frame.
		if(Physics.Raycast(rayOrigin, dirRight, out hit,  2f) && hit.collider.tag == "Block_R") {
			transform.Translate(-Vector3.forward * 3.0f * Time.deltaTime);
		} else {
			if(globalInfo.gameState == globalInfo.enumGameState.LevelEnd) 
				return;
			
			// A turn animation needs the horizontal axis beyond ±0.7 and is held off while
			// jumping, running or eating.
			if(!jumpFlag && !runFlag && globalInfo.gameState == globalInfo.enumGameState.Ingame && !playerAnimation.IsPlaying("Eat")) {
				if(str < -0.7) {
					playerAnimation.CrossFade("LeftRound");
				} else if(str > 0.7) {
					playerAnimation.CrossFade("RightRound");
				} else {
					playerAnimation.CrossFade("PlayerWalk");
				}
			}
			
			// Turning speed is proportional to str and scaled by frame time.
			transform.RotateAroundLocal(Vector3.up, Time.deltaTime * str);
		}
	}
	
	void OnGUI() {
		if(globalInfo.gameState != globalInfo.enumGameState.Ingame)
			return;
		
		objs = GameObject.FindGameObjectsWithTag("TargetMan");
		
		for(int iCount = 0; iCount < objs.Length; iCount++) {
			if(objs[iCount]) {
				dir = (objs[iCount].transform.position - transform.position).normalized;
				float direction = Vector3.Dot(dir, transform.forward);
				
				// Markers are drawn only for targets within 60 degrees of the player's facing (dot
				// >= 0.5), closer than DistanceSee, and less than 120 degrees from the camera's
				// view direction (dot > -0.5).
				if(direction >= 0.5f) {
					float distance = Vector3.Distance(objs[iCount].transform.position, transform.position);
					if(DistanceSee > distance && objs[iCount] != null) {
						dir = (objs[iCount].transform.position - Camera.main.transform.position).normalized;
						direction = Vector3.Dot(dir, Camera.main.transform.forward);

						if (direction > -0.5f) {
							screenPos = Camera.main.WorldToScreenPoint(objs[iCount].transform.position);
							// Screen y is flipped because WorldToScreenPoint counts from the
							// bottom and GUI from the top. The marker is centred horizontally with
							// its bottom edge on the target's screen point.
							GUI.DrawTexture(new Rect(screenPos.x - (enemyTargetSize.x / 2), Screen.height - screenPos.y - enemyTargetSize.y, enemyTargetSize.x, enemyTargetSize.y), TargetTexture);
						}
					}
				}
			}
		}
	}
	
	public void RunPlayer() {
		// Run, jump and voice are refused once the time slider is empty.
		if (timeSlider.value <= 0)
			return;
			
		runFlag = true;
		playerAnimation.CrossFade("PlayerWalk");
		playerAnimation["PlayerWalk"].speed = 7;
	}
	
	public void Jump() {
		// A jump needs no jump in progress, no ground contact and time left on the slider.
		if(!jumpFlag & !globalInfo.groundFlag & timeSlider.value > 0) {
			StartCoroutine(JumpAction());
		}
	}
	
	IEnumerator LevelNumShow() {
		LevelLabel.text = "Level "+(globalInfo.selLevelNo + 1);
		LevelLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		LevelLabel.gameObject.SetActive(false);
	}
	
	IEnumerator JumpAction() {
		jumpFlag = true;
		playerAnimation.CrossFade("Jump");
		// jumpFlag stays set for the length of the Jump clip, so FixedUpdate applies full forward
		// speed for that long.
		yield return new WaitForSeconds(playerAnimation.GetClip("Jump").length);
		playerAnimation.CrossFade("PlayerWalk");
		jumpFlag = false;
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag=="Building") {
			gameAudioSource.PlayOneShot(breakSound);
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Plane") {
			// Ground contact releases the rotation lock and sets groundFlag, which blocks jumps
			// and splashes here and in KillScript; leaving the Plane restores both.
			rigidbody.freezeRotation = false;
			globalInfo.groundFlag = true;
		} else if(collision.gameObject.tag=="Building") {
			gameAudioSource.PlayOneShot(breakSound);
		}
	}
	
	void OnCollisionExit(Collision collision) {
		if(collision.gameObject.tag == "Plane") {
			rigidbody.freezeRotation = true;
			globalInfo.groundFlag = false;
		}
	}
	
	public void OnPlayerVoice() {
		if(timeSlider.value <= 0)	
			return;
		gameAudioSource.PlayOneShot(playerVoice);
	}
	
	public void Replay() {
		pauseWin.SetActive(false);
		// Replay, Retry and NextLevel each reload the gameplay scene, whose Start calls StartLevel
		// for the current selLevelNo; NextLevel increments it first.
		Application.LoadLevel("GamePlay 1");
	}
	
	public void Retry() {
		FailedWin.SetActive(false);
		Application.LoadLevel("GamePlay 1");
	}
	
	public void NextLevel() {
		CongratWin.SetActive(false);
		globalInfo.selLevelNo++;
		Application.LoadLevel("GamePlay 1");
	}
	
	public void Exit() {
		Application.Quit();
	}
	
	public void GamePause() {
		// Pausing freezes time and hides the controls; GameResume and the exit dialog's No button
		// undo this through FadeOutScreen.
		Chartboost.showInterstitial(CBLocation.Default);
		FadeInScreen();
		pauseWin.SetActive(true);
	}
	
	public void GameResume() {
		pauseWin.SetActive(false);
		FadeOutScreen();
	}
	
	void FadeInScreen() {
		Time.timeScale = 0;
		myTouchController.gameObject.SetActive(false);
		uiControlls.SetActive(false);
		gameAudioSource.Stop();
	}
	
	void FadeOutScreen() {
		Time.timeScale = 1;
		myTouchController.gameObject.SetActive(true);
		uiControlls.SetActive(true);
		// Music restarts only when sound is on.
		if(globalInfo.soundFlag) 
			gameAudioSource.Play();
	}
	
	public void LoadMainMenu() {
		Application.LoadLevel("MainMenu");
	}
	
	public void ShowExit() {
		pauseWin.SetActive(false);
		exitWin.SetActive(true);
	}
	
	public void quitYesButtonPress() {
		Application.Quit();
	}
	
	public void quitNoButtonPress() {
		FadeOutScreen();
		exitWin.SetActive(false);
	}
	
	/// <summary>
	/// Up starts a run and Escape pauses. Number keys 1 to 6 set selLevelNo to 0 through 5 and
	/// reload the gameplay scene.
	/// </summary>
	void KeyboardInput() {
		if(Input.GetKeyDown(KeyCode.UpArrow))
			RunPlayer();
		if (Input.GetKeyDown(KeyCode.Escape))
			GamePause();

		if (Input.GetKey(KeyCode.Alpha1))
		{
			globalInfo.selLevelNo = 0;
			Application.LoadLevel("GamePlay 1");
		}
		if (Input.GetKey(KeyCode.Alpha2))
		{
			globalInfo.selLevelNo = 1;
			Application.LoadLevel("GamePlay 1");
		}
		if (Input.GetKey(KeyCode.Alpha3))
		{
			globalInfo.selLevelNo = 2;
			Application.LoadLevel("GamePlay 1");
		}
		if (Input.GetKey(KeyCode.Alpha4))
		{
			globalInfo.selLevelNo = 3;
			Application.LoadLevel("GamePlay 1");
		}
		if (Input.GetKey(KeyCode.Alpha5))
		{
			globalInfo.selLevelNo = 4;
			Application.LoadLevel("GamePlay 1");
		}
		if (Input.GetKey(KeyCode.Alpha6))
		{
			globalInfo.selLevelNo = 5;
			Application.LoadLevel("GamePlay 1");
		}
	}
}
