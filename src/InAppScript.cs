/*
 * Remembers the coin amount of the chosen purchase in a static until the success callback. That
 * callback sets the "INapp" pref, which turns off the ad checks, credits the coins to
 * VehicleSelectionScript's data, saves, and refreshes the locks.
 */
using UnityEngine;

public class InAppScript : MonoBehaviour {

    public GameObject purchaseSuccessFullDialog;
    public GameObject purchaseFailedDialog;
    private static int amontToAdd;

    public void PurchaseFuncctoin(int Amount)
    {
        amontToAdd = Amount;
    }

    public void PurcahseSuccesful()
    {
        PlayerPrefs.SetInt("INapp", 1);
        VehicleSelectionScript.instance.data.totalEarning += amontToAdd;
        VehicleSelectionScript.instance.Save();
        VehicleSelectionScript.instance.SetLock();
    }

    public void PurchaseFialed()
    {
        purchaseFailedDialog.SetActive(true);
    }
}
