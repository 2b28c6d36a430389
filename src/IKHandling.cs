using UnityEngine;

public class IKHandling : MonoBehaviour {
	Animator anim;
	public Transform IKTarget;
	public float IKWeight = 1.0f;
	// Use this for initialization
void Start () {
		anim = GetComponent<Animator>();
		
	}
	
	void OnAnimatorIK () {
		
		anim.SetIKPositionWeight(AvatarIKGoal.RightHand,IKWeight);
 
		anim.SetIKPosition(AvatarIKGoal.RightHand,IKTarget.position);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
