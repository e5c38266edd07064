/*
 * A skill object that kills enemies entering its trigger and, on each enable, schedules its end
 * animation four seconds later. Its side string picks where SwitchPosition places it and which of
 * IsActiveOnRight or IsActiveOnLeft reports it; Hide refreshes the skill buttons before
 * deactivating it.
 */
using UnityEngine;
using System.Collections;

public class Kamui : MonoBehaviour {

	public string sideKamui;
	public Transform kamuiPointRight;
	public Transform kamuiPointLeft;
	public bool isHiding;

	private Animator animator;

	void Start()
	{
		animator = GetComponent<Animator>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			other.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
			SoundManager.Instance.MakeRandomHitSound();
			SpecialEffectsHelper.Instance.GenRandomEffect(other.gameObject);
		}
	}

	public void HideWithoutRemove()
	{
		// Does nothing while isHiding is true, a flag set by SetIsHiding and cleared by
		// SetNotHiding.
		if (!isHiding)
			animator.Play("KamuiEndWithoutHide");
	}

	public bool IsActiveOnRight()
	{
		if (gameObject.activeSelf && sideKamui == "right")
			return true;
		return false;
	}

	public bool IsActiveOnLeft()
	{
		if (gameObject.activeSelf && sideKamui == "left")
			return true;
		return false;
	}

	public void SetNotHiding()
	{
		isHiding = false;
	}

	public void SetIsHiding()
	{
		isHiding = true;
	}

	private IEnumerator DestroyAfterTime(float time)
	{
		yield return new WaitForSeconds(time);
		animator.Play("KamuiEnd");
	}

	public void Remove()
	{
		Destroy(gameObject);
	}

	public void Hide()
	{
		Skill1ButtonsControl.instance.Refresh();
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		// Runs again on every enable; deactivating the object stops the pending timer.
		StartCoroutine(DestroyAfterTime(4.0f));
	} 

	void OnDisable()
	{
	}

	public void SwitchPosition()
	{
		animator.Play("KamuiStart");
		// Any value other than "right" uses the left point, though IsActiveOnLeft requires exactly
		// "left".
		if (sideKamui == "right")
		{
			transform.position = kamuiPointRight.position;
		}
		else
		{
			transform.position = kamuiPointLeft.position;
		}		
	}

	public void ChangeFromStartToLoop()
	{
		animator.Play("KamuiLoop");
	}

	public void ChangeFromLoopToEnd()
	{
		animator.Play("KamuiEnd");
	}
}
