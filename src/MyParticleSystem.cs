/*
 * Counts particle hits on a fire and steps it down. The shared GameConstants.hitCount decides
 * which fire object is visible (high, then medium, then low), and at 100 the scene fades and
 * completeScene runs 2.5 s later. completeScene either ends the level or, on two-fire levels,
 * marks the first objective cleared and calls returnToGame, which resets the counter for the
 * second fire. The timing uses Invoke with method names, so any rename must also update these
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;
public class MyParticleSystem : MonoBehaviour {

	public ParticleSystem part;
	public List<ParticleCollisionEvent> collisionEvents;
	public float val;
	public GameObject fireHigh;
	public GameObject fireMedium;
	public GameObject fireLow;
	public GamePlayManager gpm;

	void Start()
	{
		part = GetComponent<ParticleSystem>();
		collisionEvents = new List<ParticleCollisionEvent>();
	}
	void OnParticleCollision(GameObject other)
	{
		// Post-increment: val gets the count from before this hit, so the 26th hit (count 25)
		// switches to the medium fire. hitCount is a shared static, so hits on every fire using
		// this script advance the same counter.
		val = GameConstants.hitCount++;

		// The checks use exact equality, so each stage fires once per count, and the counter must
		// be reset before the thresholds can trigger again.
		if (val == 25) {
			fireHigh.SetActive(false);
			fireMedium.SetActive(true);
		} 
		if (val == 50) {
			fireMedium.SetActive(false);
			fireLow.SetActive(true);
		}
		if (val == 100) {
			fireLow.SetActive(false);
			gpm.fadeIn(2);
			Invoke("completeScene",2.5f);
		}
	}

	/// <summary>
	/// Levels 1 and 2 finish after one fire. Levels 5 and 8 need two, tracked by
	/// firstObjectiveCleared. Level 7 always returns to the game, and other levels do nothing here.
	/// </summary>
	void completeScene(){
		if (GameConstants.activeLevel == 1) {
			gpm.robot.SetActive (false);
			gpm.mainCanvas.SetActive (false);
			Invoke ("levelcomplete", 4);
		}
		if (GameConstants.activeLevel == 2) {
			gpm.robot.SetActive (false);
			gpm.mainCanvas.SetActive (false);
			Invoke ("levelcomplete", 4);
		}
		if (GameConstants.activeLevel == 5) {
			if(GameConstants.firstObjectiveCleared){
				gpm.robot.SetActive (false);
				gpm.mainCanvas.SetActive (false);
				Invoke ("levelcomplete", 4);
			}else{
				gpm.mainCanvas.SetActive (false);
				GameConstants.firstObjectiveCleared = true;
				Invoke ("returnToGame", 4);
			}
		}
		if (GameConstants.activeLevel == 7) {
			Invoke ("returnToGame", 4);
		}
		if (GameConstants.activeLevel == 8) {
			if(GameConstants.firstObjectiveCleared){
				gpm.robot.SetActive (false);
				gpm.mainCanvas.SetActive (false);
				Invoke ("levelcomplete", 4);
			}else{
				gpm.mainCanvas.SetActive (false);
				GameConstants.firstObjectiveCleared = true;
				Invoke ("returnToGame", 4);
			}
		}
	}

	public void returnToGame(){
		if (GameConstants.activeLevel == 5) {
			gpm.mainCanvas.SetActive (true);
			gpm.dialogScript.showObjBox("Now extinguish the city shop");
			gpm.arrow.SetActive(true);
			gpm.arrow2.SetActive(true);
			// Reset so the next fire starts again from the first threshold.
			GameConstants.hitCount = 0;
		}
		if (GameConstants.activeLevel == 7) {
			gpm.mainCanvas.SetActive (true);
			gpm.arrow.SetActive(true);
			gpm.arrow2.SetActive(true);
			GameConstants.hitCount = 0;
		}
		if (GameConstants.activeLevel == 8) {

			gpm.dialogScript.showObjBox("Now extinguish the city shop");
			gpm.mainCanvas.SetActive (true);
			gpm.arrow.SetActive(true);
			gpm.arrow2.SetActive(true);
			GameConstants.hitCount = 0;

		}
	}

	/// <summary>
	/// The canvas is enabled again before LevelComplete so that its UI is visible.
	/// </summary>
	void levelcomplete(){
		gpm.mainCanvas.SetActive (true);
		gpm.LevelComplete();
	}
	// Update is called once per frame
	void Update () {
	}
}
