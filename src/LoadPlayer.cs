/*
 * Shows the chosen character on this object, either by enabling one of several objects or by
 * swapping one material slot. GameConstants.activeCharacter, which starts at 1, picks the index in
 * both cases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadPlayer : MonoBehaviour {

	public bool isMaterial;
	public bool isSkinMesh;
	public int MaterialLayerNumber;
	public Material[] materialToRender;
	public GameObject[] objectsToRender;
	private Material[] mats;

	public void loadObject(){
		for (int i = 0; i < objectsToRender.Length; i++) {
			objectsToRender[i].gameObject.SetActive(false);
		}
		// Character numbers start at 1, so character 1 maps to element 0.
		objectsToRender [GameConstants.activeCharacter - 1].gameObject.SetActive (true);
	}

	public void loadMaterial(){
		if (isSkinMesh) {
			// The array is edited and then assigned back below, because changing the array that
			// materials returns does not update the renderer.
			mats = this.gameObject.GetComponent<SkinnedMeshRenderer> ().materials;
		} else {
			mats = this.gameObject.GetComponent<MeshRenderer>().materials;
		}

		mats [MaterialLayerNumber] = materialToRender [GameConstants.activeCharacter - 1];

		if (isSkinMesh) {
			this.gameObject.GetComponent<SkinnedMeshRenderer> ().materials = mats;
		} else {
			this.gameObject.GetComponent<MeshRenderer> ().materials = mats;
		}
	}

	void Start () {
		Debug.Log ("Start:character: " + GameConstants.activeCharacter);
		if(isMaterial){
			loadMaterial ();
		}else{
			loadObject ();
		}

	}

}
