using UnityEngine;

public class RockleeEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().sortingLayerName = "Effect";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
