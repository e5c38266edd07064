using UnityEngine;

public class DropSkillObject : MonoBehaviour {

	// Script dieu khien skill object, EM = script cu
	// Nhung skill do nguoi choi truc tiep dieu khien
	// Khi vu khi hoac skill cham dat se no

	public float moveSpeed;
	public float moveSpeedY;
	public bool hasExplosion;
	public bool hasFinishExplosion;
	public float explosionY;

	public Transform rayOrigional;	// Diem khoi tao cua tia Ray
	public float rayLength;	// Do dai cua tia ray
	RaycastHit2D[] hits;

	public bool isAttacking;	// Skill duoc kich hoat hay chua
	public string name = "Explosion";

	void Update () 
	{
		if (!hasExplosion)
		{
			transform.Translate(new Vector2(moveSpeed * Time.deltaTime, moveSpeedY * Time.deltaTime));
			if(transform.position.y < explosionY)
			{
				GetComponent<Animator>().Play(name);
				hasExplosion = true;
			}
		}

		if (isAttacking)
		{		
			Debug.DrawRay(rayOrigional.position, GetRayDirection() * rayLength, Color.red);
			hits = Physics2D.RaycastAll(rayOrigional.position, GetRayDirection(), rayLength);
			
			if (hits.Length >= 1)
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
	}
	
	public Vector2 GetRayDirection()
	{
		if (transform.rotation.eulerAngles.y < 10)
		{
			return Vector2.right;
		}
		else
		{
			return Vector2.left;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy" && !hasExplosion)
		{
			other.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
		}
	}

	public void Remove()
	{
		Destroy(gameObject);
	}

	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}

	public void MakeExplosionSound()
	{
		SoundManager.Instance.MakeExplosionSound();
	}
}
