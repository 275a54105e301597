// Stand-in for the NGUI 2.x widgets the scripts touch: UIWidget (color, alpha), UILabel, UISprite,
// UITexture, UISlider, UIAtlas and NGUITools.FindCameraForLayer. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName = "";
}

public class UITexture : UIWidget {
	public Material material;
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class UIAtlas : MonoBehaviour { }

public static class NGUITools {
	/// <summary>The first live camera whose cullingMask holds the layer.</summary>
	public static Camera FindCameraForLayer(int layer) {
		foreach (Camera c in Engine.All<Camera>()) {
			if (c.isLive && (c.cullingMask & (1 << layer)) != 0) return c;
		}
		return null;
	}
}
