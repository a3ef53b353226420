// Stand-in for the NGUI asset (outside code, replaced): only the widgets and members that the game's menus call.
// Nothing is drawn: widgets hold their values; UILocalize shows its key on the UILabel of its object (no language file).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public void MakePixelPerfect() { }
}

public class UISlicedSprite : UISprite { }

public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable() { UpdateKey(); }

	public void UpdateKey()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = key;
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1;
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}

public class UIPopupList : MonoBehaviour
{
	public string selection;
}

public class UITweener : MonoBehaviour
{
	public void Reset() { }
}

public class UIAnchor : MonoBehaviour { }

public class SpringPosition : MonoBehaviour { }

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActiveRecursively(state); }
}
