/*
 * Counts timeLeft down each frame until level completion; reaching zero flags a level fail.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public float timeLeft;

	void Update () {
		if (timeLeft > 0 && !GameConstants.isLevelComplete) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				GameConstants.isLevelFail = true;
			}
		}
	}
}
