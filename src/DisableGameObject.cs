/*
 * Deactivates the GameObject it sits on whenever Disable is called.
 */
using UnityEngine;

public class DisableGameObject : MonoBehaviour
{
    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
