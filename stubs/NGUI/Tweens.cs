// Stand-in for NGUI 2.x's tweeners: UITweener plays from 0 to 1 (or back) over duration after delay,
// then disables itself and sends callWhenFinished to eventReceiver. TweenPosition, TweenScale and
// TweenColor move localPosition, localScale and the widget's color.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;

	[System.NonSerialized] float factor;
	[System.NonSerialized] float direction = 1;
	[System.NonSerialized] float delayLeft;

	void Start() { delayLeft = delay; }

	void Update() {
		if (delayLeft > 0) {
			delayLeft -= Time.deltaTime;
			return;
		}
		factor = Mathf.Clamp01(factor + (duration > 0 ? direction * Time.deltaTime / duration : direction));
		float f = factor;
		// Easing here is polynomial, while NGUI 2.x's eased methods use sine curves; the ends
		// match, but the values in between differ.
		if (method == Method.EaseIn) f = f * f;
		else if (method == Method.EaseOut) f = 1 - (1 - f) * (1 - f);
		else if (method == Method.EaseInOut) f = f * f * (3 - 2 * f);
		OnUpdate(f);
		if (direction > 0 ? factor >= 1 : factor <= 0) {
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void Play(bool forward) {
		direction = forward ? 1 : -1;
		enabled = true;
	}

	protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = from * (1 - f) + to * f; }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = from * (1 - f) + to * f; }
}

public class TweenColor : UITweener {
	public Color from = new Color(1, 1, 1, 1), to = new Color(1, 1, 1, 1);
	protected override void OnUpdate(float f) {
		// Colours only a UIWidget; NGUI's TweenColor also drives a Light or a renderer's material.
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f,
				from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
		}
	}
}
