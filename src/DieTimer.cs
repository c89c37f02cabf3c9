/*
 * Destroys its own GameObject once the frame time added up since Start exceeds SecondsToDie.
 */
using UnityEngine;

public class DieTimer : MonoBehaviour {

    private float m_fTimer;
    public float SecondsToDie = 10;

	void Start () {
        m_fTimer = 0;
	}
	
	void Update () {
        m_fTimer += Time.deltaTime;
        if (m_fTimer > SecondsToDie)
            GameObject.Destroy(this.gameObject);
	}
}
