using UnityEngine;
using System.Collections;

public class SasoriCenter : MonoBehaviour {

	// Range to spawn Monster

	public GameObject[] sticks;	// vu khi duoc sumon
	public float sumonLength;	// Thoi gian skill duoc kich hoat
	public float sumonDelay;		// Thoi gian tao ra 1 vu khi
	public Transform[] pointRight;	// diem sumon ben phai
	public Transform[] pointLeft;	// diem sumon ben trai

	public float pointX;
	public float pointY;
	public float minY;
	public float maxY;

	public float deltaXTeleport;

	public Transform rayOrigional;	// Diem khoi tao cua tia Ray
	public float rayLength;	// Do dai cua tia ray
	public bool isAttackingTeleport;	// cho biet co cho phep teleport hay khong
	
	RaycastHit2D[] hits;	// cac diem duoc chieu boi tia ray

	public float soundDelayTime;

	public float minYLeft;
	public float maxYLeft;
	public float pointXLeft;
	
	void Update()
	{
		if (isAttackingTeleport)
		{			
			Debug.DrawRay(rayOrigional.position, GetRayDirection() * rayLength, Color.red);
			hits = Physics2D.RaycastAll(rayOrigional.position, GetRayDirection(), rayLength);
			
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
	}

	public Vector2 GetRayDirection()
	{
		if (transform.rotation.y == -1)
		{
			return Vector2.left;
		}
		else
		{
			return Vector2.right;
		}
	}
	
	public IEnumerator SumonThreadLeft()
	{
		float time = sumonLength;
		while (time > 0)
		{
			pointY = Random.Range (minYLeft, maxYLeft);
			
			Vector2 pos = new Vector2(pointLeft[0].position.x, pointY);
			Instantiate(sticks[0], pos, pointLeft[0].rotation);

			yield return new WaitForSeconds(sumonDelay);
			time -= sumonDelay;
		}
	}

	public IEnumerator SoundThread()
	{
		float time = sumonLength;
		while (time > 0)
		{
			SoundManager.Instance.MakeSwordSound();
			yield return new WaitForSeconds(soundDelayTime);
			time -= soundDelayTime;
		}
	}
	
	public void SetCanGetHit(bool check)
	{
		PlayerController.Instance.canGetHit = check;
	}
}
