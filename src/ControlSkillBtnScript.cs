/*
 * Shows or hides every skill button object in skillBtns together; an empty array does nothing.
 */
using UnityEngine;

public class ControlSkillBtnScript : MonoBehaviour {

	public GameObject[] skillBtns;

	public void DeactiveSkillBtn()
	{

		foreach (GameObject gameObject in skillBtns)
		{
			gameObject.SetActive(false);
		}
	}

	public void ActiveSkillBtn()
	{
		foreach (GameObject gameObject in skillBtns)
		{
			gameObject.SetActive(true);
		}
	}
}
