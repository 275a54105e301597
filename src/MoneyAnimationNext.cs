/*
 * Handles the second stage of a coin flight. When told to begin, it waits waitDuration, then
 * replaces any position and scale tweens with new ones that move the object to positionTo and
 * bring it to unit scale after a random delay. When a receiver and message name are set, the end
 * of the position tween is forwarded to that receiver.
 */
using UnityEngine;

public class MoneyAnimationNext : MonoBehaviour {

    public GameObject eventReceiver;
    public string callWhenFinished = string.Empty;
    public UITweener.Method positionMethod;
    public Vector3 positionTo = Vector3.zero;
    public float duration = 1;
    public float positionDelay = 1;
    public float waitDuration = 0.4f;

    void beginNextAnimation() {
        // The pause happens through Invoke, so the new tweens are built waitDuration seconds after
        // the first stage ends.
        Invoke("beginNextAnimationHelper", waitDuration);
    }

    void beginNextAnimationHelper() {

        // One random delay is shared by the position and scale tweens, so they stay in step: with
        // positionDelay 0.5 it falls between 0 and 0.5 seconds.
        float delay = Random.value * positionDelay;

        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp != null) {
            DestroyImmediate(tp);
        }
        tp = gameObject.AddComponent<TweenPosition>();
        tp.from = this.transform.localPosition;
        tp.to = positionTo;
        tp.method = positionMethod;
        tp.duration = duration;
        tp.delay = delay;
        // Without a receiver or name the tween gets no finish call, so nothing is reported.
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "EndAnimation";
        }

        TweenScale ts = GetComponent<TweenScale>();
        if (ts != null) {
            DestroyImmediate(ts);
        }
        ts = gameObject.AddComponent<TweenScale>();
        ts.from = this.transform.localScale;
        ts.to = new Vector3(1f, 1f, 1f);
        ts.duration = duration;
        ts.delay = delay;
    }
    void EndAnimation(){
        eventReceiver.SendMessage(callWhenFinished,SendMessageOptions.DontRequireReceiver);
    }
}
