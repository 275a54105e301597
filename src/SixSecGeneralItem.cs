/*
 * Manages one selectable general card. Setting General fills the name, special sprite and icon.
 * Setting Selected to a new value plays the forward or back animation, while setting the same
 * value again does nothing. Forward moves the card from pos to z -10 and grows it, then shows the
 * parent's description and fades the mask in. Back returns the card to pos and shrinks it, hides
 * the description and fades the mask out after 1.02 seconds. Activation closes the parent's guide,
 * stops the marquee and opens the general's detail screen.
 */
using UnityEngine;

public class SixSecGeneralItem : MonoBehaviour {

    public UILabel labelName;
    public UISprite spriteSpecial;
    public UISprite spriteIcon;
    /// <summary>
    /// This is the rest position: the forward tween starts here and the back tween ends here.
    /// </summary>
    public Vector3 pos;
    public GameObject mObjMask;
    public GameObject mOjbEffect;

    private bool selected = false;
    private SSGeneralItem mGeneral;

    public SixSecView ParentView{ get; set; }
    public com.think.manager.guide.GuideItem GuideItem{get;set;}
    /// <summary>
    /// The animation runs only when the value actually changes.
    /// </summary>
    public bool Selected{ get { return selected; } set { if (selected != value) { selected = value; if (selected) { AnimationForward(); } else { AnimationBack(); } } } }

    private void AnimationForward() {
        // Existing tweens are removed at once, so the new ones are the only ones of their kind and
        // start fresh.
        TweenPosition tp = gameObject.GetComponent<TweenPosition>();
        if (tp) {
            DestroyImmediate(tp);
        }
        tp = gameObject.AddComponent<TweenPosition>();
        tp.from = pos;
        tp.to = new Vector3(pos.x, pos.y, -10);
        tp.duration = 0.5f;
        tp.eventReceiver = gameObject;
        // The description shows when the move ends, and the mask and effect appear when the scale
        // ends; both tweens take 0.5 seconds.
        tp.callWhenFinished = "SetGeneralDescActive";

        TweenScale ts = gameObject.GetComponent<TweenScale>();
        if (ts) {
            DestroyImmediate(ts);
        }
        ts = gameObject.AddComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = new Vector3(1.2f, 1.2f, 1.2f);
        ts.duration = 0.5f;
        ts.eventReceiver = gameObject;
        ts.callWhenFinished = "SetMaskActive";

    }
    public void AnimationBack() {

        TweenPosition tp = gameObject.GetComponent<TweenPosition>();
        if (tp) {
            DestroyImmediate(tp);
        }
        tp = gameObject.AddComponent<TweenPosition>();
        // Back starts from the current position, so a card still moving forward returns from where
        // it is; its scale, though, always restarts at 1.2.
        tp.from = this.transform.localPosition;
        tp.to = pos;
        tp.duration = 0.5f;
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "SetGeneralDescDisActive";

        TweenScale ts = gameObject.GetComponent<TweenScale>();
        if (ts) {
            DestroyImmediate(ts);
        }
        ts = gameObject.AddComponent<TweenScale>();
        ts.from = new Vector3(1.2f, 1.2f, 1.2f);
        ts.to = Vector3.one;
        ts.duration = 0.5f;
        // The mask fade-out waits 1.02 seconds, after the 0.5-second tweens have finished.
        Invoke("SetMaskDisActive", 1.02f);
        ts.eventReceiver = gameObject;
    }

    private void SetMaskActive() {
        mOjbEffect.SetActive(true);
        TweenColor tc = mObjMask.gameObject.GetComponent<TweenColor>();
        if (tc) {
            DestroyImmediate(tc);
        }

        tc = mObjMask.gameObject.AddComponent<TweenColor>();
        // The mask tweens between two MyTool colours that differ only in the last channel, over
        // half a second.
        tc.from = MyTool.GetColor(0f, 0f, 0f, 0f);
        tc.to = MyTool.GetColor(0f, 0f, 0f, 115f);
        tc.duration = 0.5f;
    }

    private void SetMaskDisActive() {
        mOjbEffect.SetActive(false);
        TweenColor tc = mObjMask.gameObject.GetComponent<TweenColor>();
        if (tc) {
            DestroyImmediate(tc);
        }

        tc = mObjMask.gameObject.AddComponent<TweenColor>();
        tc.from = MyTool.GetColor(0f, 0f, 0f, 115f);
        tc.to = MyTool.GetColor(0f, 0f, 0f, 0f);
        tc.duration = 0.5f;
    }

    private void SetGeneralDescActive() {
        ParentView.SetGeneralDesc(true);
    }
    private void SetGeneralDescDisActive() {
        ParentView.SetGeneralDesc(false);
    }

    public SSGeneralItem General { set { mGeneral = value; Init(); } }
	
	private void Init() {
        labelName.text = mGeneral.generalName;
        spriteSpecial.spriteName = System.Convert.ToString(mGeneral.generalSpec);
        Utils.ChangeGeneralSpriteIcon(spriteIcon,System.Convert.ToString(mGeneral.generalIcon));
	}

    private void OnActive() {
        ParentView.OnCloseGuide();
        ParentView.EndMarquee();
        // The detail screen is loaded by scene id; when it loads, it gets the guide item and this
        // general, whose setter fills its view.
        SixSecGeneralView secGeneralInfomation = SceneManager.Instance.loadScene<SixSecGeneralView>(60305);
        if (secGeneralInfomation != null) {
            secGeneralInfomation.GuideItem = GuideItem;
            secGeneralInfomation.General = mGeneral;
        }
    }

    /// <summary>
    /// This public entry lets SixSecView open the highlighted card when the marquee stops.
    /// </summary>
    public void SetOnActive() {
        OnActive();
    }

}
