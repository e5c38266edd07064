/*
 * Skill callbacks for a transform: DumbReturnIdleAfterSkillCenter clears the player's skill flag,
 * re-enables hits and schedules idle after the inherited delayToReturnIdle.
 */
using UnityEngine;

public class ObitoTransform : AbstractSkillCenter {

	public PlayerController playerController;
	public GameObject counter;

	public void Transform()
	{
		playerController.ObitoTangHinh();
	}

	public void DumbReturnIdleAfterSkillCenter()
	{
		PlayerController.Instance.isUsingSkill = false;
		PlayerController.Instance.canGetHit = true;
		PlayerController.Instance.AutoReturn(delayToReturnIdle);
	}

	public void ShowCounter()
	{
		counter.SetActive(true);
	}

	public void FinishTransform()
	{
		// Uses the assigned controller, not the singleton.
		playerController.UseSkill();
		animator.Play("FinishTransform");
	}
}
