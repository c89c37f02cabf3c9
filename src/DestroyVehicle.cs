/*
 * Wrecks the vehicle the first time a collider named "Destroy" on it is hit. Start collects the
 * "DeAttach"-tagged objects whose direct parent is tagged "Player". Destruction then removes the
 * car controller and wheel physics, gives those parts rigidbodies and throws them off, spawns the
 * explosion, and reports VEHICLE_DESTROYED to GameManager. Two seconds later it sets timeScale to
 * 0, which freezes the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyVehicle : MonoBehaviour
{
    public GameObject explosion;
    public GameObject [] deAttachObject;
    RCC_CarControllerV3 rcc;
    bool isDestroyed;
    public List<GameObject> Temp = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        deAttachObject = GameObject.FindGameObjectsWithTag("DeAttach");
        for (int i = 0; i < deAttachObject.Length; i++)
        {
            // Only parts whose immediate parent carries the "Player" tag are kept. Tagged objects
            // deeper in a hierarchy, or under other parents, are not thrown off.
            if(deAttachObject[i].transform.parent.CompareTag("Player"))
            Temp.Add(deAttachObject[i]);
        }
        rcc = GetComponentInParent<RCC_CarControllerV3>();
    }
    private void OnCollisionEnter(Collision other)
    {
        // isDestroyed makes the wreck happen only once. Further collisions after the first match
        // do nothing.
        if (isDestroyed == false)
        {
            foreach (ContactPoint contact in other.contacts)
            {
                if (contact.thisCollider.gameObject.name == "Destroy")
                {
                    Destruction(other.contacts[0].point);
                    isDestroyed = true;
                    break;
                }
            }
        }
    }

    void Destruction(Vector3 direction)
    {
        rcc.canControl = false;
        rcc.enabled = false;
        Destroy(rcc);

        // rcc can still be read here because Unity's Destroy takes effect at the end of the frame,
        // not immediately.
        WheelCollider[] wheelColliders = rcc.GetComponentsInChildren<WheelCollider>();

        foreach (WheelCollider wheelCollider in wheelColliders)
        {
            // Destroy each RCC_WheelCollider component
            Destroy(wheelCollider.GetComponent<RCC_WheelCollider>());
            wheelCollider.gameObject.SetActive(false);
        }
        foreach (GameObject g in Temp)
        {
            g.AddComponent<SphereCollider>();
            g.AddComponent<Rigidbody>();
            g.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            g.transform.parent = null;
            // Each part gets an impulse of 10 from this object's position, with a radius of 20 and
            // an upward modifier of 3. It is then removed after 3 seconds.
            g.GetComponent<Rigidbody>().AddExplosionForce(10f, transform.position, 20F, 3f, ForceMode.Impulse);
            g.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY| RigidbodyConstraints.FreezeRotationZ;
            Destroy(g, 3);
        }
        Instantiate(explosion, transform.position, Quaternion.identity);
        GameManager.instance.GameOver(GameOverCondition.VEHICLE_DESTROYED);
        // The two-second wait runs in scaled time, so the explosion and the flying parts play out
        // before timeScale 0 stops everything.
        StartCoroutine(wait());

    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;
    }
}
