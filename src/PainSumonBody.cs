/*
 * Plays sounds and summons on request, and restores the body's starting sprite whenever the object
 * is disabled.
 */
using UnityEngine;

public class PainSumonBody : MonoBehaviour {

	public Sprite orioginalSprite;

	public GameObject sumonMonster;
	public Transform sumonPoint;
	public Transform[] tenluaPoint;

	void Start()
	{
		// Cached in Start; the null check in SetToOrigionalSprite covers a disable before Start
		// runs.
		orioginalSprite = GetComponent<SpriteRenderer>().sprite;
	}

	public void MakeTeleportSound()
	{
		SoundManager.Instance.MakeTeleportSound();
	}

	public void MakeSealSound()
	{
		SoundManager.Instance.MakeSkillSound();
	}

	public void MakeTenluaSound()
	{
		SoundManager.Instance.MakeSmallBlastSound();
	}
	
	public void Sumon()
	{
		sumonMonster.transform.position = sumonPoint.position;
		sumonMonster.transform.rotation = sumonPoint.rotation;
		// Moves and shows the one sumonMonster object rather than copying it.
		sumonMonster.SetActive(true);
	}	

	public void SumonTenlua(int i)
	{
		// i must index tenluaPoint; only even indices such as 0, 2 and 4 play the sound.
		if (i % 2 == 0)
		{
			MakeTenluaSound();
		}
		Instantiate(sumonMonster, tenluaPoint[i].position, tenluaPoint[i].rotation);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnDisable()
	{
		SetToOrigionalSprite();
	}

	public void SetToOrigionalSprite()
	{
		if (orioginalSprite != null)
		{
			GetComponent<SpriteRenderer>().sprite = orioginalSprite;
		}
	}
}
