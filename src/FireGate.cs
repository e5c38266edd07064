/*
 * After smallDelay, spawns a fire copy at firePos every timeDelay and destroys itself after
 * timeAlive.
 */
using UnityEngine;
using System.Collections;

public class FireGate : MonoBehaviour {
	
	public float timeAlive;	// thoi gian skill ton tai
	public float timeDelay;	// delay giua cac 
	public GameObject fire;
	public Transform firePos;

	public float smallDelay;

	public IEnumerator StartGenSkillObject()
	{
		yield return new WaitForSeconds(smallDelay);
		StartCoroutine(AutoDestroy());
		StartCoroutine(GenSkillThread());
	}
	
	public IEnumerator GenSkillThread()
	{
		float time = timeAlive;
		// The first spawn is immediate; timeAlive 1 with timeDelay 0.3 counts 1, 0.7, 0.4, 0.1,
		// giving four spawns.
		while (time > 0)
		{
			Instantiate(fire, firePos.position, firePos.rotation);
			SoundManager.Instance.MakeFireSound();
			time -= timeDelay;
			yield return new WaitForSeconds(timeDelay);
		}
	}
	
	private IEnumerator AutoDestroy()
	{
		yield return new WaitForSeconds(timeAlive);
		Destroy(gameObject);
	}
}
