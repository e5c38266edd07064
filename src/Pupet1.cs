/*
 * On each enable, waits smallDelay, shows skillObject, then spawns one kunai at every kunaiPos
 * each timeDelay until timeAlive passes, when it hides both itself and skillObject.
 */
using UnityEngine;
using System.Collections;

public class Pupet1 : MonoBehaviour {

	public GameObject skillObject;

	public float timeAlive;	// thoi gian skill ton tai
	public float timeDelay;	// delay giua cac 
	public GameObject kunai;
	public Transform[] kunaiPos;

	public float smallDelay;

	void OnEnable()
	{
		StartCoroutine(StartGenKunai());
	}

	public IEnumerator StartGenKunai()
	{
		yield return new WaitForSeconds(smallDelay);
		skillObject.SetActive(true);
		StartCoroutine(AutoDestroy());
		StartCoroutine(GenKunaiThread());
	}

	public IEnumerator GenKunaiThread()
	{
		float time = timeAlive;
		while (time > 0)
		{
			// An empty kunaiPos spawns nothing but the sound still plays.
			for (int i = 0; i < kunaiPos.Length; i++)
			{
				Instantiate(kunai, kunaiPos[i].position, kunaiPos[i].rotation);
			}
			SoundManager.Instance.MakeSwordSound();
			time -= timeDelay;
			yield return new WaitForSeconds(timeDelay);
		}
	}

	private IEnumerator AutoDestroy()
	{
		yield return new WaitForSeconds(timeAlive);
		skillObject.SetActive(false);
		// Deactivating stops this object's coroutines, so kunai generation ends here as well.
		gameObject.SetActive(false);
	}
}
