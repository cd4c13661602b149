// Stand-in for NGUI (the user-interface package): the label, slider and button members that the scripts use.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	string shown;
	public string text {
		get => shown;
		// Setting the text prints a line when it changes, which NGUI's UILabel does not do.
		set { if (value != shown) Engine.Print(gameObject.name + " reads \"" + value + "\""); shown = value; }
	}
	public override string ToString() => "UILabel \"" + shown + "\"";
}

public class UISlider : MonoBehaviour {
	float current;
	public float value {
		get => current;
		set { current = Math.Clamp(value, 0f, 1f); }
	}
	public override string ToString() => "UISlider value " + current.ToString("0.###");
}

public class UIButton : MonoBehaviour {
	string sprite;
	public string normalSprite {
		get => sprite;
		set { if (value != sprite) Engine.Print(gameObject.name + " sprite " + value); sprite = value; }
	}
	public override string ToString() => "UIButton sprite " + sprite;
}
