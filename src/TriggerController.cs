/*
 * Sits on a vehicle. It reacts to trigger tags by reporting falls, finishes and coins to
 * GameManager or by refilling fuel. Each physics step it spins the body with gas or brake while
 * all four wheels are off the ground, and it starts or stops the particle systems with throttle
 * input. Objects tagged "Ghost" ignore all triggers but still run FixedUpdate.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour
{
    public ParticleSystem[] particles;
    RCC_CarControllerV3 rcc;
    Rigidbody rigid;
    public float rotationSpeed;
    void Start()
    {
        rcc = GetComponent<RCC_CarControllerV3>();
        rigid = GetComponent<Rigidbody>();


    }

    private void OnTriggerEnter(Collider other)
    {
        // Ghost vehicles must not end the game or collect pickups.
        if (transform.tag == "Ghost")
        {
            return;
        }
        if (other.gameObject.CompareTag("FellDown"))
        {
            GameManager.instance.GameOver(GameOverCondition.FELL_DOWN);
        }
		if (other.gameObject.CompareTag("Fuel"))
		{
            // A refuel can revive a run that ended for lack of fuel. It re-enables controls, hides
            // the game-over panel, clears isGameOver so GameManager.Update resumes, and sets fuel
            // to 40.
            GameManager.instance.carControls.SetActive(true);
            GameManager.instance.gameOver.SetActive(false);
            GameManager.instance.isGameOver = false;
            GameManager.instance.fuelSlider.value = 40;
            other.gameObject.SetActive(false);
        }
		if (other.gameObject.CompareTag("Finish"))
		{
			GameManager.instance.GameOver(GameOverCondition.LEVEL_COMPLETED);
		}
		if (other.gameObject.CompareTag("coins10"))
		{
			other.gameObject.SetActive(false);
			GameManager.instance.AddCoins(10, other.transform.position);
		}
		if (other.gameObject.CompareTag("coins20"))
		{
			other.gameObject.SetActive(false);
			GameManager.instance.AddCoins(20, other.transform.position);
		}
		if (other.gameObject.CompareTag("coins100"))
		{
			other.gameObject.SetActive(false);
			GameManager.instance.AddCoins(100, other.transform.position);
		}
	}


	void FixedUpdate()
    {
        // Only when fully airborne. Gas adds torque about the world forward axis and brake adds
        // the opposite torque, so pressing both cancels out.
        if ((!rcc.RearLeftWheelCollider.isGrounded && !rcc.RearRightWheelCollider.isGrounded && !rcc.FrontLeftWheelCollider.isGrounded && !rcc.FrontRightWheelCollider.isGrounded))
        {
            if (rcc.gasInput > 0)
            {
                rigid.AddTorque(Vector3.forward * rotationSpeed, ForceMode.Acceleration);

            }

            if (rcc.brakeInput > 0)
            {
                rigid.AddTorque(Vector3.forward * -rotationSpeed, ForceMode.Acceleration);

            }

        }
      
        // After game over, neither branch runs, so the particles stay in whatever state they were
        // in.
        if ((rcc.gasInput>0||rcc.brakeInput>0) && !GameManager.instance.isGameOver)
        {
            // Returning here ends FixedUpdate, which is safe because nothing follows this block.
            if (particles.Length == 0) return;
            foreach (ParticleSystem p in particles)
            {
                if (!p.isPlaying)
                {
                    p.Play();
                }
            }
        }
        else if (rcc.gasInput == 0 && rcc.brakeInput == 0 && !GameManager.instance.isGameOver)
        {
            if (particles.Length == 0) return;
            foreach (ParticleSystem p in particles)
            {
                if (p.isPlaying)
                {
                    p.Stop();
                }
            }
        }
     
   }
}
