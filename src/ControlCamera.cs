/*
 * Coroutines that step the main camera's orthographic size toward the zoom-out or original size,
 * one step every delay seconds, then set the target size exactly.
 */
using UnityEngine;
using System.Collections;

public class ControlCamera : MonoBehaviour {

	// Ham dung de dieu khien camera
	

	public Camera mainCamera;	// Camera chinh cua Game
	
	public float origionalSize;
	public float zoomOutSize;
	
	public float delay;
	public float step;
	
	public IEnumerator ZoomOut()
	{
		float targetValue = zoomOutSize;
		float currentValue = mainCamera.orthographicSize;
		
		// step must be positive or this loop never ends; size 5, target 6 and step 0.3 give 5.3,
		// 5.6, 5.9, 6.2, and the final assignment then sets 6.
		while(currentValue < targetValue)
		{
			currentValue += step;
			mainCamera.orthographicSize = currentValue;
			yield return new WaitForSeconds(delay);
		}
		mainCamera.orthographicSize = zoomOutSize;
	}
	
	public IEnumerator ZoomIn()
	{
		float targetValue = origionalSize;
		float currentValue = mainCamera.orthographicSize;
		
		while (currentValue > targetValue)
		{
			currentValue -= step;
			mainCamera.orthographicSize = currentValue;
			yield return new WaitForSeconds(delay);
		}
		mainCamera.orthographicSize = origionalSize;
	}

	public IEnumerator ZoomInDelay(float zoomInDelay)
	{
		yield return new WaitForSeconds(zoomInDelay);
		float targetValue = origionalSize;
		// The starting size is read after the wait, so changes made during it are kept.
		float currentValue = mainCamera.orthographicSize;
		
		while (currentValue > targetValue)
		{
			currentValue -= step;
			mainCamera.orthographicSize = currentValue;
			yield return new WaitForSeconds(delay);
		}
		mainCamera.orthographicSize = origionalSize;
	}
}
