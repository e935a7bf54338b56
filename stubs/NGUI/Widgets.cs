// Replacement for NGUI 2.x (global namespace): the widgets the game's scripts use, as plain
// components holding their values. Nothing is drawn; the Player's `screen` command prints the
// active labels. A click is NGUI's SendMessage("OnClick") to the touched object.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public UIFont font;
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = string.Empty;
		public Rect outer;
	}
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	readonly UIAtlas.Sprite m_Sprite = new UIAtlas.Sprite();

	/// <summary>No atlas is loaded: the sprite has no size.</summary>
	public UIAtlas.Sprite GetAtlasSprite() { return m_Sprite; }
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget
{
	public Material material;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UIFont : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIButtonScale : MonoBehaviour { }

/// <summary>NGUI's button message: a click sends functionName to target (this object when none).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public class UIDraggablePanel : MonoBehaviour { }

public class UIDragPanelContents : MonoBehaviour
{
	public UIPanel panel;
}

/// <summary>A clipped panel; the scroll position is the clip offset, and the panel's transform moves
/// the other way so the contents stay where they are.</summary>
public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;

	public void Set_Scroll_Pos_X(float fPosX)
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x + clipRange.x - fPosX, pos.y, pos.z);
		clipRange.x = fPosX;
	}

	public void Set_Scroll_Pos_Y(float fPosY)
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, pos.y + clipRange.y - fPosY, pos.z);
		clipRange.y = fPosY;
	}
}

/// <summary>Lays its active children out in cells, NGUI's defaults: 200 by 200, horizontal.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
}
