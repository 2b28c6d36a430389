using UnityEngine;

public class SelectVehicle : MonoBehaviour {

	public GameObject largeCar;
	public GameObject smallCar;
	// Use this for initialization
	void Start () {
		if(GameConstants.activeCharacter == 1){
			largeCar.SetActive(true);
			smallCar.SetActive(false);
		}else{
			largeCar.SetActive(false);
			smallCar.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
