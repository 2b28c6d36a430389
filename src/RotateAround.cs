/*
 * Orbits this object around the target's starting position on the world up axis at 20 × speedMod
 * degrees per second, facing the target at start.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
	public GameObject target;
    private Vector3 point;
	public float speedMod = 10.0f;
    void Start()
    {
        // The centre is captured once, so later moves of the target do not shift the orbit.
        point = target.transform.position;	
       	transform.LookAt(point);
    }

    void Update()
    {
        transform.RotateAround(point, new Vector3(0.0f, 1.0f, 0.0f), 20 * Time.deltaTime * speedMod);
    }
}
