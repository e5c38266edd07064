/*
 * Moves a unit at a fixed velocity and stops it while a horizontal ray sees an enemy; Die lowers
 * health, tints the sprite per level and at zero starts an explosion, after which enemies on the
 * ray die by skill.
 */
using UnityEngine;

public class ClayRet : AbstractPlayerController {

	public int health;
	public float moveSpeedX;
	public float moveSpeedY;
	public bool isExplosion;

	public Transform rayOrigion;
	public float skillLength;
	public Color[] colors; // color cho tung muc do mau
	
	public bool nearEnemy;
	RaycastHit2D[] hits;

	void Start()
	{
		animator = GetComponent<Animator>();
	}

	void Update()
	{
		if (!nearEnemy && !isExplosion)
		{
			transform.Translate(new Vector2(moveSpeedX * Time.deltaTime, moveSpeedY * Time.deltaTime));
		}
		
		Debug.DrawRay(rayOrigion.position, GetRayDirection() * skillLength, Color.red);
		hits = Physics2D.RaycastAll(rayOrigion.position, GetRayDirection(), skillLength);

		bool hasEnemyNearBy = false;
		// At least two ray hits are needed before any collider is checked.
		if (hits.Length > 1)
		{
			foreach (RaycastHit2D rayCastObject in hits)
			{
				if (rayCastObject.collider.tag == "Enemy")
				{
					if (!nearEnemy)
					{
						nearEnemy = true;
					}
					
					hasEnemyNearBy = true;

					if (isExplosion)
					{
						SoundManager.Instance.MakeRandomHitSound();
						SpecialEffectsHelper.Instance.GenRandomSkillEffect(rayCastObject.collider.gameObject);
						rayCastObject.collider.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
					}
				}
			}
		}

		if (!hasEnemyNearBy)
		{
			nearEnemy = false;	
		}
	}
	

	public Vector2 GetRayDirection()
	{
		// Tests the quaternion's y component, not an angle: exactly -1 aims left, anything else
		// right.
		if (transform.rotation.y == -1)
		{
			return new Vector2(-1, 0);
		}
		else
		{
			return new Vector2(1, 0);
		}
	}

	public override void Die(string directionOfAttack)
	{
		health--;

		// With health starting at 3, hits read colors[2], colors[1], then colors[0]; the explosion
		// starts once, at zero.
		if (health >= 0)
			GetComponent<SpriteRenderer>().color = colors[health];

		if (health <= 0 && !isExplosion)
		{
			isExplosion = true;
			SoundManager.Instance.MakeExplosionSound();
			animator.Play("Explosion");
		}
	}

	public void ExplosionImmediately()
	{
		health = 0;
		// Needs a non-empty colors array; unlike Die, this replays the explosion even if one is
		// already running.
		GetComponent<SpriteRenderer>().color = colors[health];

		isExplosion = true;
		SoundManager.Instance.MakeExplosionSound();
		animator.Play("Explosion");
	}


	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
	
	public void RemoveObject()
	{
		Destroy(gameObject);
	}
}
