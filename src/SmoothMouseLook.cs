/*
 * Turns the object from mouse movement relative to its starting local rotation. It adds up yaw and
 * pitch, clamps each to its limits, and rebuilds the rotation every frame from those totals. The
 * axes setting chooses yaw and pitch, yaw only, or pitch only, and Start freezes any Rigidbody
 * rotation so physics does not fight the look.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Mouse Look")]
public class SmoothMouseLook : MonoBehaviour {
    
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    
    public float minimumX = -360f;
    public float maximumX = 360f; 
    
    public float minimumY = -60f;
    public float maximumY = 60f;
    
    /// <summary>
    /// Running totals in degrees, not per-frame changes.
    /// </summary>
    float rotationX = 0f;
    float rotationY = 0f;

    Quaternion originalRotation;
    
   
    void Update ()
    {
	    if (axes == RotationAxes.MouseXAndY){			
			rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
            
            
            // Yaw is applied before pitch relative to the base rotation, so pitch stays about the
            // object's own sideways axis after it yaws.
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
		}else if (axes == RotationAxes.MouseX){
		    rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
		    rotationX = ClampAngle (rotationX, minimumX, maximumX);
		    
		    Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			transform.localRotation = originalRotation * xQuaternion;
		} else {
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			
			// Same pitch direction as the combined mode, done by negating the angle instead of the
			// axis.
			Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);
			transform.localRotation = originalRotation * yQuaternion;
		}
    }
    
    void Start ()
    {
        // Make the rigid body not change rotation
    	if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		originalRotation = transform.localRotation;
    }
    
    /// <summary>
    /// Wraps a value past ±360 once, then clamps it. With the default yaw limits of ±360, 370
    /// becomes 10, which keeps the running total bounded.
    /// </summary>
    public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;			
		return Mathf.Clamp (angle, min, max);
	}
}
