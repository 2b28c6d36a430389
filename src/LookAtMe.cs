/*
 * Holds a GamePlayManager reference set in the Inspector and does nothing at run time.
 */
using UnityEngine;

public class LookAtMe : MonoBehaviour {

	public GamePlayManager gpm;

	void Start () {
	}
}
