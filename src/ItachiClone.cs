/*
 * A clone that, after StartFly, travels forward as a kinematic body and kills every enemy on a
 * forward ray until FinishFly returns it to physics. PullBack and StartDefend retag it and push it
 * along its facing; the tag stays until FinishFly sets it back to "Player".
 */
using UnityEngine;

public class ItachiClone : MonoBehaviour {

	public GameObject birdEffect;
	public Transform birdEffectTransform;

	public float xForce;
	public float yForce;
	public float speedMove;
	public bool isFlying;

	public Transform rayOrigional;	// Diem khoi tao cua tia Ray
	public float rayLength;	// Do dai cua tia ray
	RaycastHit2D[] hits;
	
	void Update()
	{
		if (isFlying)
		{
			transform.Translate(new Vector2(speedMove * Time.deltaTime, 0));
			Debug.DrawRay(rayOrigional.position, (GetDirection() == 1 ? Vector2.right : Vector2.left) * rayLength, Color.red);
			// Fewer than two hits skip the enemy check entirely.
			hits = Physics2D.RaycastAll(rayOrigional.position, GetDirection() == 1 ? Vector2.right : Vector2.left, rayLength);
			
			if (hits.Length > 1)	// tru toi diem hien tai 
			{
				foreach (RaycastHit2D rayCastObject in hits)
				{
					if (rayCastObject.collider.tag == "Enemy")
					{
						SoundManager.Instance.MakeRandomHitSound();
						SpecialEffectsHelper.Instance.GenRandomSkillEffect(rayCastObject.collider.gameObject);
						rayCastObject.collider.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
					}
				}
			}
		}

		/// DEBUG KEY
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// Pressing Space plays AutoDefend on any frame, flying or not.
			GetComponent<Animator>().Play("AutoDefend");
		}
	}

	public void PullBack()
	{
		// Marks the player as using a skill; nothing in this class clears the flag.
		PlayerController.Instance.isUsingSkill = true;
		GetComponent<Animator>().Play("Defend");
		this.gameObject.tag = "Dissapear";
		GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce * GetDirection(), yForce));
	}

	public void StartDefend()
	{
		this.gameObject.tag = "Dissapear";
		GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce * GetDirection(), yForce));
	}

	private int GetDirection()
	{
		// Only an exact y angle of 0 counts as facing right; any other angle gives -1, flipping
		// both the ray and the push.
		return transform.rotation.eulerAngles.y == 0 ? 1 : -1;
	}

	public void StartFly()
	{
		GetComponent<Rigidbody2D>().isKinematic = true;
		isFlying = true;
		birdEffect.transform.position = birdEffectTransform.position;
		birdEffect.transform.rotation = birdEffectTransform.rotation;
		birdEffect.SetActive(true);
	}

	public void FinishFly()
	{
		isFlying = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		this.gameObject.tag = "Player";
	}
}
