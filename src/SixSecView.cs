/*
 * Shows a screen for picking one of up to three generals. On start it reads tips from a mixed-rule
 * text split into lines, binds the listed generals to the card slots, slides the guide panels in
 * and highlights the first card. A second later it begins a marquee that moves the highlight one
 * card every eachTime seconds and shows the matching tip. After 9 to 11 ticks the marquee stops
 * and the highlighted card opens its detail screen; pressing a card stops it early through
 * EndMarquee.
 */
using UnityEngine;
using System.Collections.Generic;
using com.think;
using com.think.manager;
using com.think.data.cache.general;

public class SixSecView : SceneViewer {

    /// <summary>
    /// Instance is set on awake and cleared on destroy, so it is null while no such screen exists.
    /// </summary>
    public static SixSecView Instance = null;

    public SixSecGeneralItem[] generals;
    public GameObject parentGuide;
    public GameObject parentGuideContent;
    public TweenPosition tweenPositionBottom;
    public TweenPosition tweenPositionTop;
    public UITexture mBg;
    public UILabel mLblGenDesc;

    private int endMarqueeIndex = 6;
    private string[] tips;
    public int index = 0;
    public int marqueeNum = 0;
    private bool isEndMar = false;

    public float eachTime = 2;

    public com.think.manager.guide.GuideItem GuideItem{ get; set; }

    #region Override Methods
    protected override void _OnAwake() {
        base._OnAwake();
        Instance = this;
    }
    protected override void _OnStart() {
        base._OnStart();

        string tipsString = com.think.data.MixedRule.MixedRuleManager.instance.GetContentById(3);
        // Tip i is shown while card i is highlighted, so the text needs at least one line per
        // card.
        tips = tipsString.Split('\n');

        List<SSGeneralItem> listGenerals = GeneralManager.instance.SixSecGeneralList.generals;
        // At most three cards are filled, and no more than the list holds.
        for (int i = 0, len = listGenerals.Count; i < len && i < 3; i++) {
            generals[i].ParentView = this;
            generals[i].GuideItem = GuideItem;
            generals[i].General = listGenerals[i];
        }

        activeGuidAnimation();
        // Integer Random.Range excludes its top value, so the marquee stops on tick 9, 10 or 11.
        endMarqueeIndex = Random.Range(9, 12);
        Invoke("BeginMarquee", 1);
        // Card 0 starts highlighted, and the first tick moves the highlight on to card 1.
        generals[0].Selected = true;
    }
    protected override void _OnDestroy() {
        base._OnDestroy();
        Instance = null;
    }
    #endregion
    #region Animation
    private void activeGuidAnimation() {
        Utils.SetActive(parentGuide, true);
        Vector3 bottomParentPosition = tweenPositionBottom.transform.parent.localPosition;
        Vector3 bottomTo = tweenPositionBottom.to;
        // The bottom panel ends at the negation of its parent's y, which cancels the parent's
        // offset; the top panel ends at y 0.
        bottomTo.y = -bottomParentPosition.y;
        tweenPositionBottom.to = bottomTo;
        tweenPositionBottom.Play(true);
        // The finish callback is swapped by direction: forward shows the content, and backward
        // hides the whole guide.
        tweenPositionBottom.callWhenFinished = "OnEndPostionForward";
        Vector3 topTo = tweenPositionTop.to;
        topTo.y = 0;
        tweenPositionTop.to = topTo;
        tweenPositionTop.Play(true);
    }
    private void OnEndPostionForward() {
        Utils.SetActive(parentGuideContent, true);
    }
    private void OnEndPostionBackward() {
        Utils.SetActive(parentGuide, false);
    }
    public void OnCloseGuide() {
        Utils.SetActive(parentGuideContent, false);

        tweenPositionBottom.Play(false);
        tweenPositionBottom.callWhenFinished = "OnEndPostionBackward";
        tweenPositionTop.Play(false);
    }
    #endregion
    #region Marquee
    private void BeginMarquee() {
        InvokeRepeating("MarqueeMove", 0, eachTime);
    }
    private void MarqueeMove() {
        // With three cards, the ticks move index through 1, 2, 0, 1; on the stop tick, the
        // highlighted card is opened instead of moving on.
        index++;
        marqueeNum++;
        if (marqueeNum == endMarqueeIndex) {
            // EndMarquee plays the back animation but leaves Selected set, so the loop below still
            // finds the highlighted card.
            EndMarquee();

            for (int i = 0; i < generals.Length; i++) {
                if (generals[i].Selected) {
                    generals[i].SetOnActive();
                    return;
                }
            }
        }

        int len = generals.Length;
        // The index wraps to 0 after the last card.
        if (index > len - 1) {
            index = 0;
        }


        mLblGenDesc.text = tips[index];
        for (int i = 0; i < len; i++) {
            generals[i].Selected = (i == index ? true : false);
        }
    }
    private void CancelMarquee() {
        if (IsInvoking("MarqueeMove")) {
            CancelInvoke("MarqueeMove");
        }
    }
    public void EndMarquee() {
        // The isEndMar flag makes this run only once, since the stop tick and a card's activation
        // both call it.
        if (!isEndMar) {
            CancelMarquee();

            for (int i = 0, len = generals.Length; i < len; i++) {
                if (generals[i].Selected) {
                    generals[i].AnimationBack();
                }
            }
            isEndMar = true;
            // The background drops to half alpha once the marquee ends.
            mBg.alpha = 0.5f;
        }
    }

    public void SetGeneralDesc(bool isActive) {
        mLblGenDesc.gameObject.SetActive(isActive);
    }
    #endregion
}
