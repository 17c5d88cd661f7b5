// Stand-in for the NGUI widgets the game uses (global namespace, as NGUI has them). Nothing is drawn: a widget
// only keeps its values, and labels and sprites tell the plain screen print what they show.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
	protected internal override string Describe()
	{
		return string.IsNullOrEmpty(spriteName) ? null : "[" + spriteName + (fillAmount < 1f ? " " + (int)(fillAmount * 100) + "%" : "") + "]";
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	protected internal override string Describe() { return string.IsNullOrEmpty(text) ? null : "\"" + text.Replace("\n", "\\n") + "\""; }
}

public class UIAtlas : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIPanel : UIRect { }

public class UIDragScrollView : MonoBehaviour { }
