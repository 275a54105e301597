/*
 * Starts one TweenScale or TweenPosition per style on that style's target, from the target's
 * current value to style.to, and routes each tween's finish to OnStyleFinished. When as many
 * finishes as styles have arrived, Notify sends functionName to Receiver. An empty or null style
 * list notifies at once.
 */
using UnityEngine;

// Plays a group of tweens and tells Receiver when all have finished.
public class iTweenGroup : MonoBehaviour {
    public iTweenStyle[] itStyles;
    public GameObject Receiver;
    public string functionName;
    private int finished;

    public void OnStart() {
        // Resetting the count lets the group be started again; each start adds new tween
        // components.
        finished = 0;
        int count = itStyles == null ? 0 : itStyles.Length;
        if (count == 0) {
            Notify();
            return;
        }
        foreach (iTweenStyle style in itStyles) {
            UITweener tween;
            if (style.scale) {
                TweenScale ts = style.target.gameObject.AddComponent<TweenScale>();
                ts.from = style.target.localScale;
                ts.to = style.to;
                tween = ts;
            } else {
                TweenPosition tp = style.target.gameObject.AddComponent<TweenPosition>();
                tp.from = style.target.localPosition;
                tp.to = style.to;
                tween = tp;
            }
            tween.duration = style.time;
            tween.delay = style.delay;
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "OnStyleFinished";
        }
    }

    private void OnStyleFinished() {
        finished++;
        if (finished == itStyles.Length) Notify();
    }

    private void Notify() {
        if (Receiver != null) Receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}
