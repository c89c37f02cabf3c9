// Stand-in for the app store's purchase button: no store is reached and nothing is paid. Every purchase answers
// unpaid (failed); only a test's own call may set paid.
using System;
using UnityEngine;

public class IAPButton : MonoBehaviour
{
    public static bool paid;
    public Action onPurchaseComplete, onPurchaseFailed;

    public void Purchase()
    {
        if (paid) onPurchaseComplete();
        else onPurchaseFailed();
    }
}
