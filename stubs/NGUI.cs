// Stand-in for NGUI: the widgets the scripts read and write, as components holding their values.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}
