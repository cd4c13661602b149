using UnityEngine;

public class ManScript : MonoBehaviour {
	public GameObject man;
	// Use this for initialization
	void Start () {
	
	}
}
