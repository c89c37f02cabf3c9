/*
 * Saved state of one vehicle: lock, price, upgrade counts and engine values.
 */
using System;

[Serializable]
public class VehicleData
{
    public bool isUnlocked;
    public float price;
    public float engineUpgradeCount;
    public float speedUpgradeCount;
    public float brakeUpgradeCount;
    public EngineValues engineValues = new EngineValues();
}
