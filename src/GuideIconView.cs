/*
 * Shows a guide icon and message and plays a three-stage animation before passing the step to the
 * guide manager. Setting GuideItem fills the sprite and label and starts the init animation, and
 * OnActive hides the background and text and starts the press animation. EndPressAnimation fixes
 * the sprite, shrinks rootIcon to unit scale and, when a matching notify exists, moves it to that
 * notify's spot. The scale tween's finish starts the result animation, and EndResultAnimation
 * hands on the step and closes the screen.
 */
using UnityEngine;

public class GuideIconView : SceneViewer {

    public UISprite spriteIcon;
    public UILabel labelDesc;
    public GameObject goBackground;
    public Transform rootIcon;

    public iTweenGroup animationControllerInit;
    public iTweenGroup animationControllerPress;
    public iTweenGroup animationControllerResult;

    private com.think.manager.guide.GuideItem mGuideItem;

    public com.think.manager.guide.GuideItem GuideItem { set { mGuideItem = value; Init(); } }

    private void Init() {
        // The sprite name is the icon value's text form.
        spriteIcon.spriteName = mGuideItem.Icon.ToString();
        labelDesc.text = mGuideItem.Message;

        animationControllerInit.OnStart();
    }

    private void OnActive() {
        Utils.SetActive(goBackground, false);
        Utils.SetActive(labelDesc.gameObject, false);
        animationControllerPress.OnStart();
    }

    private void EndPressAnimation() {
        spriteIcon.transform.localPosition = new Vector3(0, 0, -0.02f);
        spriteIcon.transform.localScale = new Vector3(80, 95, 1);

        // This scale tween moves the chain on: its finish message calls OnEndAnimation, so the
        // result animation starts half a second later whether or not a notify is found.
        TweenScale tweenScale = rootIcon.gameObject.AddComponent<TweenScale>();
        tweenScale.duration = 0.5f;
        tweenScale.from = rootIcon.localScale;
        tweenScale.to = Vector3.one;
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "OnEndAnimation";

        // The notify is looked up by the item's operation id; with none, rootIcon only shrinks in
        // place.
        com.think.manager.guide.GuideNotify notify = com.think.manager.guide.GuideManager.instance.findNotify(mGuideItem.OperationId);
        if (notify != null) {
            FunctionNotify functionNotify = notify as FunctionNotify;
            Vector3 objPosition = functionNotify.transform.position;
            Camera objCamera = NGUITools.FindCameraForLayer(functionNotify.gameObject.layer);
            // The notify's world position goes to screen through its own layer's camera, then back
            // to world through this view's camera, so the icon heads for where the notify appears
            // on screen.
            Vector3 posistion = objCamera.WorldToScreenPoint(objPosition);
            Camera localCamera = NGUITools.FindCameraForLayer(gameObject.layer);
            Vector3 localPosition = localCamera.ScreenToWorldPoint(posistion);

            // A temporary object turns the world point into rootIcon's parent space, then goes.
            GameObject go = new GameObject();
            go.transform.position = localPosition;
            go.transform.parent = rootIcon.parent;
            Vector3 newPosition = go.transform.localPosition;
            Destroy(go);

            // An earlier position tween is removed at once, so the new one is the only one moving
            // rootIcon and starts from its current local position.
            TweenPosition tweenPosition = rootIcon.GetComponent<TweenPosition>();
            if (tweenPosition != null) {
                DestroyImmediate(tweenPosition);
            }
            tweenPosition = rootIcon.gameObject.AddComponent<TweenPosition>();
            tweenPosition.duration = 0.5f;
            tweenPosition.from = rootIcon.localPosition;
            tweenPosition.to = newPosition;
        }
    }

    private void OnEndAnimation() {
        animationControllerResult.OnStart();
    }

    private void EndResultAnimation() {
        handleGuide();
        OnBack();
    }

    private void handleGuide() {
        if (!string.IsNullOrEmpty(mGuideItem.Uid) && mGuideItem.Uid != "0") {
            SceneManager.Instance.GetTaskGuide(mGuideItem.Uid);
        }
        com.think.manager.guide.GuideManager.instance.handleGuide(mGuideItem);
    }
}
