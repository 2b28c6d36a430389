using UnityEngine;

public class StraightTram : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.localEulerAngles= new Vector3 (0, 90, 0);
	}
}
