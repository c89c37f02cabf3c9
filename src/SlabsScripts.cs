/*
 * Makes a slab fall: when a "Player"-tagged collider enters its trigger, it waits waitTime seconds
 * and then turns off kinematic so physics drops it. Each entry starts another coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlabsScripts : MonoBehaviour
{
    public float waitTime;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            StartCoroutine(StartFalling());
        }
    }

    IEnumerator StartFalling()
    {
        yield return new WaitForSeconds(waitTime);
        // Requires a Rigidbody on this object.
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
