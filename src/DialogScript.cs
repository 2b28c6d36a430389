/*
 * Shows objective text in a box; closing hides this object and reactivates the gameplay manager's
 * main canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {

	public GamePlayManager gpm;
	public GameObject objBox;
	public Text objText;

	public void closeDialog(){
		gameObject.SetActive (false);
		gpm.mainCanvas.SetActive (true);
	}

	public void showObjBox(string text){
		objBox.SetActive (true);
		objText.text = text;
	}
}
