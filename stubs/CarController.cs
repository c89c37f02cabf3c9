// Stand-in for the car physics controller, which can't be had here: the fields the scripts set and read, and no
// physics. The host's part moves a car by its gas and brake inputs.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public float engineTorque, brakeTorque, minEngineRPM, maxEngineRPM, maxspeed;
    public float gasInput, brakeInput;
    public RCC_WheelCollider FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider;
}

/// <summary>Sits beside a WheelCollider; the host's part says whether the wheel touches the ground.</summary>
public class RCC_WheelCollider : MonoBehaviour
{
    public bool isGrounded = true;
}
