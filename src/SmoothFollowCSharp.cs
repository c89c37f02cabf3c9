using UnityEngine;

/// <summary>
/// Keeps the camera distance behind the target and height above it, easing yaw and height over
/// time.
/// </summary>
public class SmoothFollowCSharp : MonoBehaviour {
	public Transform target;
    Camera cam;
	public float distance = 6.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public LayerMask lineOfSightMask = 0;

	[AddComponentMenu("Camera-Control/Smooth Follow")]
    void Start()
    {
        cam = GetComponent<Camera>();
    }

	void Update () {		
		// Early out if we don't have a target
		if (!target)
			return;
		
		// Only yaw is followed; pitch and roll of the target do not affect the camera.
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// With distance 6 and yaw 0 the camera sits 6 units behind along -Z.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	
		// Always look at the target
		transform.LookAt (target);
	}
	
	/// <summary>
	/// Returns the hit distance along direction, or the full follow distance when nothing in
	/// lineOfSightMask is hit.
	/// </summary>
	float AdjustLineOfSight(Vector3 target, Vector3 direction){
		RaycastHit hit;
			
		if (Physics.Raycast (target, direction, out hit, distance, lineOfSightMask.value))
			return hit.distance;
		else
			return distance;
	}

    /// <summary>
    /// Sets the target yaw directly; forward view zooms in at 100 degrees per second down to 50,
    /// back view resets to 60.
    /// </summary>
    public void  RotateCamera(bool isForward)
    {
        if(isForward)
        {
            target.eulerAngles = new Vector3(0, -60, 0);
            if(cam.fieldOfView>50)
            cam.fieldOfView -= Time.deltaTime *100;
          
        }
        if(!isForward)
        {
            target.eulerAngles = new Vector3(0, -31, 0);
            cam.fieldOfView = 60;
        }
    }
}
