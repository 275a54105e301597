/*
 * Runs one guide step as a short animation. OnActive hides the button and shadow, shows
 * itgAnimation and starts it. When the group calls back OnEndAnimation, the animation is hidden,
 * the guide item is handed on and the screen closes; GuideItem must be set before then, since
 * handleGuide reads it.
 */
using UnityEngine;

public class GuideBoxView : SceneViewer {
    public UISprite spriteShadow;
    public iTweenGroup itgAnimation;
    public GameObject parentButton;

    private com.think.manager.guide.GuideItem mGuideItem;

    public com.think.manager.guide.GuideItem GuideItem { set { mGuideItem = value; } }

    private void OnActive() {
        Utils.SetActive(parentButton, false);
        Utils.SetActive(spriteShadow.gameObject, false);
        Utils.SetActive(itgAnimation.gameObject, true);
        // The receiver and function name are set before OnStart, so the group reports its end as
        // OnEndAnimation on this object.
        itgAnimation.Receiver = gameObject;
        itgAnimation.functionName = "OnEndAnimation";
        itgAnimation.OnStart();
    }

    private void OnEndAnimation() {
        Utils.SetActive(itgAnimation.gameObject, false);
        handleGuide();
        OnBack();
    }

    private void handleGuide() {
        // A null, empty or "0" Uid skips the task guide lookup, but GuideManager is still given
        // the item.
        if ( !string.IsNullOrEmpty(mGuideItem.Uid) && mGuideItem.Uid != "0") {
            SceneManager.Instance.GetTaskGuide( mGuideItem.Uid);
        }
        com.think.manager.guide.GuideManager.instance.handleGuide(mGuideItem);
    }
}
