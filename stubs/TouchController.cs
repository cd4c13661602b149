// Stand-in for TouchController, the on-screen touch stick: each axis holds what the player's thumb holds, -1..1.
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour {
	public Dictionary<string, float> axes = new Dictionary<string, float>();
	public float GetAxis(string axisName) {
		float value;
		axes.TryGetValue(axisName, out value);
		return value;
	}
}
