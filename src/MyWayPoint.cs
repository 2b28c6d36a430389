/*
 * Moves this object through the children of path in order: it turns toward the current child and
 * moves until within minDistance, then picks the next target. Reverse mode loops downward without
 * end, and random mode picks any child. Forward mode stops at the last child, and an object tagged
 * Human then hands back the civilian through GamePlayManager, using GT the first time and GT2
 * after that.
 */
using UnityEngine;

public class MyWayPoint : MonoBehaviour {

	public GameObject[] waypoints;
	public GameObject path;
	public GamePlayManager gpm;
	public int num;
	public float minDistance;
	public float speed;
	public bool rand;
    public bool reverse;
	public bool go = true;

	// Use this for initialization
	void Start () {
        if (reverse) {
            // Reverse starts at the last child; forward starts at child 0.
            num = path.transform.childCount - 1;
        } else {
            num = 0;
        }
	}
	
	// Update is called once per frame
	void Update () {
		// The distance to the current target is read every frame, even while go is false.
		float dist = Vector3.Distance (gameObject.transform.position, path.transform.GetChild(num).transform.position);
		if (go) {
			if(dist > minDistance){
				Move();
			}else{
			if(!rand){
                    if (reverse) {
                        if (num == 0) {
                            num = path.transform.childCount - 1;
                        } else {
                            num--;
                        }
                    } else {
                        // True when the last child is reached, for example num 4 with 5 children.
                        if (num + 1 == path.transform.childCount) {
                            Debug.Log("outside");
                            if (gameObject.tag == "Human") {
                                // checkGT is a shared static, so only the first Human to finish in
                                // the game uses GT and every later one uses GT2.
                                if (GameConstants.checkGT) {
                                    gpm.GT2.CivilianReturn();
                                    Debug.Log("inside if");
                                } else {
                                    gpm.GT.CivilianReturn();
                                    GameConstants.checkGT = true;
                                    Debug.Log("inside else");
                                }
                            }
                            // Stops movement. num is reset, but nothing in Update sets go back to
                            // true.
                            go = false;
                            num = 0;
                        } else {
                            num++;
                        }
                    }
				}else{
					// The integer Random.Range excludes its upper bound, so the result is always a
					// valid child index; it can repeat the current one.
					num = Random.Range(0,path.transform.childCount);
				}
			}
		}
	}

	public void Move(){
		gameObject.transform.LookAt(path.transform.GetChild(num).transform.position);
		// Moves along the facing set by LookAt, scaled by deltaTime so that speed is in units per
		// second.
		gameObject.transform.position += gameObject.transform.forward * speed * Time.deltaTime;
	}
}
