/*
 * Handles the player's trigger hits during a level: eating people found by tag, breaking buildings
 * and decks, counting kills per category against the level's targets, draining and refilling the
 * time slider, and ending the level in a win or a failure. OnTriggerEnter feeds ShowKillScore,
 * which raises capped counters and writes the labels held by PlayerController. Once all five
 * counters reach the targets for globalInfo.selLevelNo, the state becomes LevelEnd and Congrat
 * runs a second later. Update drains the slider each frame and starts Failed when it is empty, and
 * both endings freeze time through FadeInScreen.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using globalInfo = GameGlobalInfo.GlobalInfo;

public class KillScript : MonoBehaviour {
	public PlayerController playerCtl;
	public GameObject uiControlls;
	public TouchController myTouchController;
		
	/// <summary>
	/// Kills per category for this level; ShowKillScore caps each at its target, and the win test
	/// in OnTriggerEnter compares them with &gt;= against the same arrays.
	/// </summary>
	private int deadSwimmans;
	private int deadBoatmans;
	private int deadYachtmans;
	private int deadBeachmans;
	private int deadHousemans;
		
	public ParticleSystem bloodPaticle;
	public ParticleSystem killWaterPaticle;
	public ParticleSystem deckPaticle;
	
	public GameObject CongratWin;
	public GameObject lastCongratWin;
	public GameObject fadePlane;
	public AudioSource whaleAudio;
	
	public AudioSource killAudioSrc;
	
	public UILabel congswimScoreLabel, lastCongswimScoreLabel;
	public GameObject FailedWin;
	public UISlider timeSlider;
	
	int score;
	bool killWhileFlag;
	public AudioClip breakSound;
	
	public AudioClip deaManVoice, deaWomanVoice;
	
	ManScript manScript;
	
	// Use this for initialization
	void Start () {
		
	}

	void Update() {
		// Failure needs an empty slider, the Ingame state and the walk clip playing. Otherwise the
		// slider drains by deltaTime / currTimes, so a full slider of 1 lasts currTimes seconds; a
		// currTimes of 60 gives 60 seconds.
		if(timeSlider.value <= 0.0f & globalInfo.gameState == globalInfo.enumGameState.Ingame & playerCtl.playerAnimation.IsPlaying("PlayerWalk")) {
			StartCoroutine("Failed");
		} else {
			timeSlider.value -= Time.deltaTime / globalInfo.currTimes;
		}
	}
	
	void OnTriggerEnter(Collider col) {
		// Once a win or failure has set LevelEnd, further contacts change no counters and play no
		// sounds.
		if(globalInfo.gameState == globalInfo.enumGameState.LevelEnd) {
			return;	
		}
		
		if (col.gameObject.tag == "SwimMan" || col.gameObject.tag == "SwimWoman" ||
			col.gameObject.tag == "BoatMan" || col.gameObject.tag == "BoatWoman" ||
			col.gameObject.tag == "YachtMan" || col.gameObject.tag == "YachtWoman" || 
			col.gameObject.tag == "BeachMan" || col.gameObject.tag == "BeachWoman" || 
			col.gameObject.tag == "HouseMan" || col.gameObject.tag == "HouseWoman") {
			// A negative vertical axis, which drives the player backwards in PlayerController,
			// skips the kill and leaves the person active.
			if (myTouchController.GetAxis("Vertical") < 0)
			{
				return;
			}
	
			playerCtl.playerAnimation.Play("Eat");
			// The eat clip plays at 2.2 times speed; PlayerController holds off its steering
			// animations while Eat is playing.
			playerCtl.playerAnimation["Eat"].speed = 2.2f;
			
			if (col.gameObject.tag == "SwimMan" || col.gameObject.tag == "BoatMan" ||
				col.gameObject.tag == "YachtMan" || col.gameObject.tag == "BeachMan" ||
				col.gameObject.tag == "HouseMan") {
				whaleAudio.PlayOneShot(deaManVoice);
			} else {
				whaleAudio.PlayOneShot(deaWomanVoice);
			}
				
			// The water splash plays only while the player is off any Plane, as tracked by
			// PlayerController's collision callbacks.
			if(!globalInfo.groundFlag) {
				killWaterPaticle.Play();
			}
			bloodPaticle.Play();
			StartCoroutine("SetKillFlag");
			
			// The assignment doubles as a null test: with a ManScript present, the kill counts
			// only while its linked man object is still active, and that object is hidden as well.
			if (manScript = col.GetComponent<ManScript>()) {
				if (manScript.man.activeSelf) {
					ShowKillScore(col.gameObject.tag);
				}
				manScript.man.SetActive(false);
			} else {
				ShowKillScore(col.gameObject.tag);
			}
			
			col.gameObject.SetActive(false);
			
			// The bonus is one frame's time times timeLimit, so at 0.02 s and a timeLimit of 5 it
			// adds 0.1.
			timeSlider.value += Time.deltaTime * globalInfo.timeLimit;
			
			// Win test: every category must reach its target for the selected level, so a category
			// with a target of 0 is met from the start.
			if (deadSwimmans >= globalInfo.swimmanKills[globalInfo.selLevelNo] &&
				deadBoatmans >= globalInfo.boatmanKills[globalInfo.selLevelNo] &&
				deadYachtmans >= globalInfo.yachtmanKills[globalInfo.selLevelNo] && 
				deadBeachmans >= globalInfo.beachmanKills[globalInfo.selLevelNo] &&
				deadHousemans >= globalInfo.housemanKills[globalInfo.selLevelNo]) {
				globalInfo.gameState = globalInfo.enumGameState.LevelEnd;
				// Congrat runs one second later, so the eat clip and sounds play before time is
				// frozen.
				Invoke("Congrat", 1.0f);
			}
		} else if (col.gameObject.tag=="Building") {
			whaleAudio.PlayOneShot(breakSound);
		} else if (col.gameObject.tag == "Deck") {
			whaleAudio.PlayOneShot(breakSound);
			deckPaticle.Play();
			// The deck is hidden 0.4 seconds after the hit, once the break sound and particles
			// have started.
			StartCoroutine(BreakDeck(col.gameObject));
		}
	}
	
	IEnumerator BreakDeck(GameObject deck) {
		yield return new WaitForSeconds(0.4f);
		deck.SetActive(false);
	}
	
	void FadeInScreen() {
		// With a zero time scale, deltaTime is 0, so the drain in Update stops and scaled waits
		// such as WaitForSeconds no longer advance.
		Time.timeScale = 0.0f;
		myTouchController.gameObject.SetActive(false);
		uiControlls.SetActive(false);
		// Lerp from clear to black at 0.7 gives black with alpha 0.7.
		fadePlane.renderer.material.color = Color.Lerp(Color.clear, Color.black, 0.7f);
		whaleAudio.Stop();
	}
	
	void ShowKillScore(string deadTag) {
		// Each branch raises its counter only while it is below the target and writes the label as
		// target / count. The swim label is rewritten even once capped; the others change only on
		// an increase.
		if (deadTag == "SwimMan" || deadTag == "SwimWoman") {
			if (deadSwimmans < globalInfo.swimmanKills[globalInfo.selLevelNo]) {
				deadSwimmans++;
			}
			
			playerCtl.swimmanScore.text = globalInfo.swimmanKills[globalInfo.selLevelNo] + " / " + deadSwimmans;
		} else if (deadTag == "BoatMan" || deadTag == "BoatWoman") {
			if (deadBoatmans < globalInfo.boatmanKills[globalInfo.selLevelNo]) {
				deadBoatmans++;
			
				playerCtl.boatmanScore.text = globalInfo.boatmanKills[globalInfo.selLevelNo] + " / " + deadBoatmans;
			}
		} else if (deadTag == "YachtMan" || deadTag == "YachtWoman") {
			if (deadYachtmans < globalInfo.yachtmanKills[globalInfo.selLevelNo]) {
				deadYachtmans++;
			
				playerCtl.yachtmanScore.text = globalInfo.yachtmanKills[globalInfo.selLevelNo] + " / " + deadYachtmans;
			}
		} else if (deadTag == "BeachMan" || deadTag == "BeachWoman") {
			if (deadBeachmans < globalInfo.beachmanKills[globalInfo.selLevelNo]) {
				deadBeachmans++;
			
				playerCtl.beachmanScore.text = globalInfo.beachmanKills[globalInfo.selLevelNo] + " / " + deadBeachmans;
			}
		} else if (deadHousemans < globalInfo.housemanKills[globalInfo.selLevelNo]) {
			deadHousemans++;
			
			playerCtl.housemanScore.text = globalInfo.housemanKills[globalInfo.selLevelNo] + " / " + deadHousemans;
		}
	}
	
	public void IncreaseScore() {
	}
	
	/// <summary>
	/// LevelEnd is set before the first yield, which keeps Update from starting this again and
	/// blocks further triggers. The death clip gets three seconds before the screen freezes and the
	/// failure window shows.
	/// </summary>
	IEnumerator Failed() {
		Chartboost.showInterstitial(CBLocation.Default);
		globalInfo.gameState = globalInfo.enumGameState.LevelEnd;
		playerCtl.playerAnimation.Play("Death");
		yield return new WaitForSeconds(3.0f);
		FadeInScreen();
		FailedWin.SetActive(true);
	}
	
	void Congrat() {
		Time.timeScale = 0.0f;
		Chartboost.showInterstitial(CBLocation.Default);
		FadeInScreen();
		// Level index 4 shows the final window. For other levels, MaxLevel is raised to the next
		// index when getMaxLevel is lower; finishing level 2 with MaxLevel 2 stores 3.
		if (globalInfo.selLevelNo == 4) {
			lastCongratWin.SetActive(true);
		} else {
			if (globalInfo.getMaxLevel() < globalInfo.selLevelNo + 1) {
				PlayerPrefs.SetInt("MaxLevel", globalInfo.selLevelNo + 1);
			}
			CongratWin.SetActive(true);
		}
	}
	
	IEnumerator SetKillFlag() {
		killWhileFlag = true;
		yield return new WaitForSeconds(1.0f);
		killWhileFlag = false;
	}
}
