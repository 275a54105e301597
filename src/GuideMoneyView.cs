/*
 * Plays a coin shower toward the gold label, then updates gold and hands the guide step on.
 * OnActive places mEffect near the gold label and takes its position under itgAnimation as the
 * coins' target, then spawns goldCount copies of spriteGold. Each copy scatters and grows, and
 * then its MoneyAnimationNext flies it to the target and reports OnEndMove. Once every copy has
 * reported, the effect shows, and a second later OnEndAnimation writes the cached gold, handles
 * the guide and closes the screen.
 */
using UnityEngine;
using com.think.manager.guide;

public class GuideMoneyView : SceneViewer {
    public UISprite spriteShadow;
    public UISprite spriteShine;

    public iTweenGroup itgAnimation;

    public GameObject mEffect;
    public GameObject parentButton;

    public UISprite spriteGold;

    public int goldCount = 10;

    public float maxDistance = 40;
    public Vector3 maxScale = new Vector3(100, 50, 1);
	public Vector3 to = new Vector3(-495,360 ,-0.03f);

	public float delay1 = 0.5f;
    public float delay2 = 0.5f;
    public float waitDuration = 0.2f;

    public float durationDiffuse = 2f;
    public float durationMove = 5;

    public UITweener.Method movePositionMethod = UITweener.Method.EaseIn;
    private Transform mGoldTransform;
    private int count;
	
	private com.think.manager.guide.GuideItem mGuideItem;

    public com.think.manager.guide.GuideItem GuideItem { set { mGuideItem = value; } }

    private void OnActive() {
        Utils.SetActive(parentButton, false);
        Utils.SetActive(spriteShadow.gameObject, false);

        // With MainUI present, mEffect is set relative to the gold label, then moved under
        // itgAnimation. Assigning transform.parent keeps the world position, so the new local
        // position becomes the target, with z forced to -10. Without MainUI the inspector value of
        // to is used.
        if (MainUI.instance != null) {
            Transform tfLabelGold = MainUI.instance.labelGold.transform;
            mEffect.transform.parent = tfLabelGold.parent;
            // The offset is half again the label's own y: a label at local y 100 puts the effect
            // at y 250.
            mEffect.transform.localPosition = tfLabelGold.localPosition + new Vector3(0, 1.5f*tfLabelGold.localPosition.y, 0);
            mEffect.transform.parent = itgAnimation.transform;
			to = mEffect.transform.localPosition;
			to.z = -10;
        }

        StartGoldAnimation();
    }

    void StartGoldAnimation() {
        // count tracks coins that have finished their flight; it is reset so OnEndMove can tell
        // when all goldCount have arrived.
        count = 0;
        for (int i = 0; i < goldCount; i++) {
            GameObject go = Instantiate(spriteGold.gameObject) as GameObject;
            go.transform.parent = spriteGold.transform.parent;

            MoneyAnimationNext man = go.GetComponent<MoneyAnimationNext>();
			// Each copy's MoneyAnimationNext gets the shared target and timings, and reports
			// OnEndMove back here when its flight ends.
			man.positionTo = this.to;
			man.positionDelay = delay2;
			man.duration = durationMove;
			man.waitDuration = waitDuration;
			man.positionMethod = movePositionMethod;
			man.eventReceiver = gameObject;
			man.callWhenFinished = "OnEndMove";


            // Each coin waits a random 0 to delay1 seconds before scattering, so the spread is
            // staggered.
            float delay = Random.value * delay1;

            Vector3 to = spriteGold.transform.localPosition;
            // Each axis moves a random distance up to maxDistance, with the sign chosen by
            // comparing Utils.GetRand(0, 10) against 5. With the default 40 and a Random.value of
            // 0.5, the coin shifts 20 units.
            to.x += (Utils.GetRand(0, 10) > 5 ? 1 : -1) * (Random.value * maxDistance);
            to.y += (Utils.GetRand(0, 10) > 5 ? 1 : -1) * (Random.value * maxDistance);

            go.transform.localScale = spriteGold.transform.localScale;
            go.transform.localRotation = spriteGold.transform.localRotation;
            go.transform.localPosition = spriteGold.transform.localPosition;
            TweenPosition tp = go.AddComponent<TweenPosition>();
            tp.from = go.transform.localPosition;
            tp.to = to;
            tp.duration = durationDiffuse;
            tp.delay = delay;
            // The scatter tween's finish is sent to the copy itself, whose beginNextAnimation
            // starts the flight to the target.
            tp.eventReceiver = go;
            tp.callWhenFinished = "beginNextAnimation";

            TweenScale ts = go.AddComponent<TweenScale>();
            ts.from = go.transform.localScale;
            ts.to = maxScale;
            ts.duration = durationDiffuse;
            ts.delay = delay;
        }
    }

    void OnEndMove(){
        count++;
        // The effect and animation show only when the last coin lands; OnEndAnimation follows one
        // second later.
        if(count >= goldCount){
            Utils.SetActive(itgAnimation.gameObject,true);
            Utils.SetActive(mEffect.gameObject,true);
            Invoke("OnEndAnimation",1);
        }
    }

    private void OnEndAnimation() {
        Utils.SetActive(itgAnimation.gameObject, false);
        // The player's gold property is set from GameCache.cachedGold at the end of the effect,
        // before the step is handed on.
        com.think.data.cache.player.PlayerManager.instance.SetProperty(com.think.data.cache.player.Property.gold, GameCache.cachedGold);
        handleGuide();
        OnBack();
    }

    private void handleGuide() {
        if (!string.IsNullOrEmpty(mGuideItem.Uid) && mGuideItem.Uid != "0") {
            SceneManager.Instance.GetTaskGuide(mGuideItem.Uid);
        }
        GuideManager.instance.handleGuide(mGuideItem);
         
    }

    

}
