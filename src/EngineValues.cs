using System;

/// <summary>
/// The values GameManager gives the car controller; the upgrades raise them by the amount given.
/// </summary>
[Serializable]
public class EngineValues
{
    public float minRPM;
    public float maxRpm;
    public float engineTorque;
    public float brakeTorque;
    public float maxSpeed;

    public void UpgradeEngine(int amount)
    {
        engineTorque += amount;
    }

    public void UpgrademaxSpeed(int amount)
    {
        maxSpeed += amount;
    }

    public void UpgradeBrake(int amount)
    {
        brakeTorque += amount;
    }
}
