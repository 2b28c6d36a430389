/*
 * Trigger zones on the course, with the tag deciding which branch runs. An obstacle-tagged object
 * freezes the player, flashes between two materials, plays the crash sound and calls GameOver
 * after 3 s. An End-tagged object freezes the player, hides the main canvas and calls
 * LevelComplete after 3 s.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour {

	public GamePlayManager gpm;
	public Material materialToRender;
	private Material objectMaterial;
	public bool isAnimator;

	void Start () {
		// Saved once so the flashing can restore the starting material.
		objectMaterial = this.gameObject.GetComponent<MeshRenderer> ().material;
	}

	public void OnTriggerEnter(Collider other){
		Debug.Log ("Obstacles:OnTriggerEnter: other is: " + other.gameObject.name);
		if(this.gameObject.tag == "obstacle" && other.gameObject.tag == "Player"){
			Debug.Log ("player triggered " + isAnimator);
            // A kinematic body stops physics from moving the player.
            other.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;
				changeMaterial();
                gpm.crashSound.Play();
                if (isAnimator) {
                    print("stop");
                    // Freezes the animation played by the parent Animator.
                    this.gameObject.GetComponentInParent<Animator>().speed = 0;
                }
				Invoke("LevelFail",3);
		}
		
		if(this.gameObject.tag == "End" && other.gameObject.tag == "Player"){
			Debug.Log ("player triggered");
                other.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;
				gpm.mainCanvas.SetActive(false);
				Invoke("Complete",3);
				
				
		}
	}

	/// <summary>
	/// changeMaterial and changeMaterial2 schedule each other every 0.5 s, so the flashing goes on
	/// for as long as this object exists.
	/// </summary>
	public void changeMaterial(){
		this.gameObject.GetComponent<MeshRenderer> ().material = materialToRender;
		Invoke ("changeMaterial2", 0.5f);
	}

	public void changeMaterial2(){
		this.gameObject.GetComponent<MeshRenderer> ().material = objectMaterial;
		Invoke ("changeMaterial", 0.5f);
	}

	public void LevelFail(){
		gpm.mainCanvas.SetActive(true);
		gpm.GameOver();
	}
	public void Complete(){
		gpm.mainCanvas.SetActive(true);
		gpm.LevelComplete();
	}
}
