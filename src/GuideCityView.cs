/*
 * Runs the same guide step flow as the box view, except that setting GuideItem also aims the
 * animation at the conquer map. The map point's position is carried into this screen's space, and
 * itgAnimation's second style ends there when OnActive starts it. OnEndAnimation then hands the
 * item on and closes the screen.
 */
using UnityEngine;

public class GuideCityView : SceneViewer {
    public UISprite spriteShadow;
    public iTweenGroup itgAnimation;
    public GameObject parentButton;

    public Transform mGoto;

    private com.think.manager.guide.GuideItem mGuideItem;

    public com.think.manager.guide.GuideItem GuideItem { 
        set { 
            mGuideItem = value;
            // Without a live ConquerView2 the item is still stored, and the animation keeps its
            // configured target.
            if (ConquerView2.instance) {
                Camera mainCamera = NGUITools.FindCameraForLayer(ConquerView2.instance.gameObject.layer);
                Camera layerCamera = NGUITools.FindCameraForLayer(gameObject.layer);
                // The first point of the first conquer item goes from world to screen through the
                // map layer's camera, then from screen to world through this layer's camera, so
                // both views agree on the spot.
                Vector3 goPosition = mainCamera.WorldToScreenPoint(ConquerView2.instance.items[0].points[0].transform.position);
                goPosition = layerCamera.ScreenToWorldPoint(goPosition);
                mGoto.position = goPosition;
                // The new end point keeps the style's own z, so only x and y follow the map; mGoto
                // is placed at the same point, z included.
                goPosition.z = itgAnimation.itStyles[1].to.z;
                itgAnimation.itStyles[1].to = goPosition;
            }
        } 
    }

    private void OnActive() {
        Utils.SetActive(parentButton, false);
        Utils.SetActive(spriteShadow.gameObject, false);
        Utils.SetActive(itgAnimation.gameObject, true);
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
        if (!string.IsNullOrEmpty(mGuideItem.Uid) && mGuideItem.Uid != "0") {
            SceneManager.Instance.GetTaskGuide(mGuideItem.Uid);
        }
        com.think.manager.guide.GuideManager.instance.handleGuide(mGuideItem);
    }
}
