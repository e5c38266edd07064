using UnityEngine;
using System.Collections;

public class HidanCenterCombo : MonoBehaviour {

	public GameObject[] sticks;	// vu khi duoc sumon
	public float sumonLength;	// Thoi gian skill duoc kich hoat
	public float sumonDelay;		// Thoi gian tao ra 1 vu khi
	public Transform[] pointRight;	// diem sumon ben phai
	public Transform[] pointLeft;	// diem sumon ben trai

	public float pointXMin;
	public float pointXMax;
	public float pointY;
	public float minY;
	public float maxY;

	public float deltaXTeleport;

	public Transform rayOrigional;	// Diem khoi tao cua tia Ray
	public float rayLength;	// Do dai cua tia ray
	public bool isAttackingTeleport;	// cho biet co cho phep teleport hay khong

	RaycastHit2D[] hits;	// cac diem duoc chieu boi tia ray

	public float soundDelayTime;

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

	public IEnumerator SumonThread()
	{
		float time = sumonLength;
		while (time > 0)
		{
			pointY = Random.Range (minY, maxY);
			if (Random.value > 0.5f) 
			{
				int indexStick = Random.Range(0,  sticks.Length);
				int indexSpawnPoint = Random.Range(0, pointRight.Length);
				float pointX = Random.Range (pointXMin, pointXMax);
				Vector2 pos = new Vector2(transform.position.x + pointX, pointY);
				Instantiate(sticks[indexStick], pos, pointRight[0].rotation);
			} 
			else 
			{
				int indexStick = Random.Range(0,  sticks.Length);
				int indexSpawnPoint = Random.Range(0, pointRight.Length);
				float pointX = Random.Range (pointXMin, pointXMax);
				Vector2 pos = new Vector2(transform.position.x - pointX, pointY);
				Instantiate(sticks[indexStick], pos, pointLeft[0].rotation);
			}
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

	public void Teleport()
	{
		Vector2 pos = transform.position;

		deltaXTeleport = Random.Range(0.5f, 2.5f);
		if (Random.value > 0.5f)
		{
			pos.x = pos.x + deltaXTeleport;
		}
		else
		{
			pos.x = pos.x - deltaXTeleport;
		}
		transform.position = pos;
	}

	public void SetCanGetHit(bool check)
	{
		PlayerController.Instance.canGetHit = check;
	}
}
