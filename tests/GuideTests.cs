using System.Linq;
using com.think.data.cache.player;
using com.think.game.map;
using com.think.manager.guide;
using UnityEngine;
using Xunit;

public class GuideTests : GameTest {
	// Takes itself off the guide's list when told.
	class Ear : HandleGuideListener {
		public int told;
		public void handleGuide(int id) { told += id; GuideManager.instance.unregistHandle(this); }
	}

	// Screen 99 is the task a step's Uid can open.
	public GuideTests() { Prefab(99, () => new GameObject("task").AddComponent<SceneViewer>().gameObject); }

	/// <summary>
	/// Id 7 is the value each test expects in GameCache.lastestGuideId, OperationId 30 matches the
	/// notify ids below, and Icon 12 comes back as sprite name "12".
	/// </summary>
	static GuideItem Item(string uid) { return new GuideItem { Id = 7, OperationId = 30, Icon = 12, Message = "Go", Uid = uid }; }

	static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 1e-3f, want + " != " + got); }

	/// <summary>
	/// Used inside prefab builds; Awaken skips an inactive object, so its components get no Awake
	/// until it is activated.
	/// </summary>
	static T Hidden<T>(T c) where T : Component { c.gameObject.SetActive(false); return c; }

	/// <summary>
	/// With RequireReceiver, a view without an OnActive method logs an error instead of passing
	/// unnoticed.
	/// </summary>
	static void Press(Component c) { c.gameObject.SendMessage("OnActive", SendMessageOptions.RequireReceiver); }

	// The step's prefab (layer 9), registered as screen 1 and opened.
	static T Open<T>(System.Action<T> build) where T : SceneViewer {
		Prefab(1, () => {
			T s = new GameObject("step").AddComponent<T>();
			s.gameObject.layer = 9;
			build(s);
			return s.gameObject;
		});
		return SceneManager.Instance.loadScene<T>(1);
	}

	// A group whose styles each move a child of it to `to` in 0.5 s; with fn it tells parent.
	static iTweenGroup Group(GameObject parent, string fn, params Vector3[] tos) {
		iTweenGroup g = Child<iTweenGroup>(parent, fn ?? "group");
		g.Receiver = fn == null ? null : parent;
		g.functionName = fn;
		// Each style's target is its own UISprite child "t" of the group, which the tests read
		// through itStyles[i].target.
		g.itStyles = tos.Select(to => new iTweenStyle { target = Child<UISprite>(g.gameObject, "t").transform, to = to, time = 0.5f }).ToArray();
		return g;
	}

	// Box and City prefabs' button, shadow and hidden group.
	static iTweenGroup Parts(SceneViewer s, out GameObject button, out UISprite shadow) {
		button = Child<UISprite>(s.gameObject, "button").gameObject;
		shadow = Child<UISprite>(s.gameObject, "shadow");
		// The group starts hidden; style 0 ends at (1, 1, 1) and style 1 at (0, 0, -1), and the
		// city test follows style 1.
		return Hidden(Group(s.gameObject, null, Vector3.one, new Vector3(0, 0, -1)));
	}

	// An object on layer 8 at (0.5, 0.25): through the layer cameras it is at (11, 0.5) on layer 9.
	static GameObject Far() {
		// Camera 8 has half-height 1 at the origin and camera 9 has half-height 2 at x 10. On a
		// 1920 by 1080 screen, x 0.5 maps to 960 × (1 + 0.5 × 9/16) = 1230 and y 0.25 to 540 ×
		// 1.25 = 675, and camera 9 maps these back to 10 + 0.28125 × 2 × 16/9 = 11 and 0.25 × 2 =
		// 0.5.
		foreach (int layer in new[] { 8, 9 }) {
			Camera c = new GameObject("cam").AddComponent<Camera>();
			c.cullingMask = 1 << layer;
			c.orthographicSize = layer - 7;
			c.transform.position = new Vector3((layer - 8) * 10, 0, 0);
		}
		GameObject go = new GameObject("far") { layer = 8 };
		go.transform.position = new Vector3(0.5f, 0.25f, 0);
		return go;
	}

	[Theory]
	[InlineData("99#2", true)]
	[InlineData("0", false)]
	public void BoxAnimatesThenMovesTheGuideOnOpensTheTaskAndCloses(string uid, bool opens) {
		GuideBoxView v = Open<GuideBoxView>(s => s.itgAnimation = Parts(s, out s.parentButton, out s.spriteShadow));
		v.GuideItem = Item(uid);
		Press(v);
		Assert.False(v.parentButton.activeSelf || v.spriteShadow.gameObject.activeSelf);
		Assert.True(v.itgAnimation.gameObject.activeSelf);
		Engine.Run(0.6f);
		Assert.False(v.itgAnimation.gameObject.activeSelf);
		Assert.Equal(7, GameCache.lastestGuideId);
		Assert.Equal(opens, SceneManager.Instance.scenes.ContainsKey(99));
		// Object's bool conversion is false once destroyed, so this checks that the view removed
		// itself.
		Assert.False(v);
	}

	[Fact]
	public void CityFliesToTheFirstMapPointSeenThroughBothCameras() {
		GameObject map = Far();
		ConquerMapItem2 item = map.AddComponent<ConquerMapItem2>();
		item.points = new[] { map.AddComponent<ConquerPointItem2>() };
		map.AddComponent<ConquerView2>().items = new[] { item };
		GuideCityView v = Open<GuideCityView>(s => {
			s.itgAnimation = Parts(s, out s.parentButton, out s.spriteShadow);
			s.mGoto = Child<UISprite>(s.gameObject, "goto").transform;
		});
		v.GuideItem = Item("");
		// This is checked before any frame runs: the map point traced through both cameras in Far.
		Near(new Vector3(11, 0.5f, 0), v.mGoto.position);
		Transform fly = v.itgAnimation.itStyles[1].target;
		Press(v);
		Engine.Run(0.6f);
		// The flying target is expected at the map point's x and y, keeping the z of -1 that its
		// style was built with.
		Near(new Vector3(11, 0.5f, -1), fly.localPosition);
		Assert.Equal(7, GameCache.lastestGuideId);
		Assert.False(v);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void IconShrinksFliesToItsFunctionButtonThenCloses(bool notify) {
		// FunctionId 30 equals the item's OperationId; without a notify there are no cameras
		// either, and the icon is expected to end at local zero.
		if (notify) Far().AddComponent<FunctionNotify>().FunctionId = 30;
		GuideIconView v = Open<GuideIconView>(s => {
			s.rootIcon = Child<UISprite>(s.gameObject, "root").transform;
			s.rootIcon.localScale = new Vector3(2, 2, 1);
			s.spriteIcon = Child<UISprite>(s.rootIcon.gameObject, "icon");
			s.labelDesc = Child<UILabel>(s.gameObject, "desc");
			s.goBackground = Child<UISprite>(s.gameObject, "bg").gameObject;
			s.animationControllerInit = Group(s.gameObject, null, Vector3.one);
			s.animationControllerPress = Group(s.gameObject, "EndPressAnimation", Vector3.one);
			s.animationControllerResult = Group(s.gameObject, "EndResultAnimation", Vector3.one);
			// The view sits at x 10, so the notify's point at (11, 0.5) on layer 9 becomes
			// rootIcon's local (1, 0.5, 0).
			s.transform.position = new Vector3(10, 0, 0);
		});
		v.GuideItem = Item("");
		Assert.Equal("12", v.spriteIcon.spriteName);
		Assert.Equal("Go", v.labelDesc.text);
		Engine.Run(0.6f);
		Near(Vector3.one, v.animationControllerInit.itStyles[0].target.localPosition);
		Press(v);
		Assert.False(v.goBackground.activeSelf || v.labelDesc.gameObject.activeSelf);
		Engine.Run(1.1f);
		Near(new Vector3(80, 95, 1), v.spriteIcon.transform.localScale);
		Near(Vector3.one, v.rootIcon.localScale);
		Near(notify ? new Vector3(1, 0.5f, 0) : Vector3.zero, v.rootIcon.localPosition);
		// After 1.7 s in all the id is still unset; it is only expected after a further half
		// second.
		Assert.Equal(0, GameCache.lastestGuideId);
		Engine.Run(0.5f);
		Assert.Equal(7, GameCache.lastestGuideId);
		Assert.False(v);
	}

	[Fact]
	public void MoneyCoinsGatherAtTheGoldLabelThenTheCachedGoldIsShown() {
		MainUI ui = new GameObject("main").AddComponent<MainUI>();
		ui.labelGold = Child<UILabel>(ui.gameObject, "gold");
		ui.labelGold.transform.localPosition = new Vector3(-400, 200, 0);
		PlayerManager.instance.SetProperty(Property.gold, 5);
		GameCache.cachedGold = 105;
		GuideMoneyView v = Open<GuideMoneyView>(s => {
			s.parentButton = Child<UISprite>(s.gameObject, "button").gameObject;
			s.spriteShadow = Child<UISprite>(s.gameObject, "shadow");
			s.itgAnimation = Hidden(Group(s.gameObject, null));
			s.mEffect = Hidden(Child<UISprite>(s.gameObject, "effect")).gameObject;
			s.spriteGold = Child<UISprite>(Child<UISprite>(s.gameObject, "coins").gameObject, "coin");
			s.spriteGold.gameObject.AddComponent<MoneyAnimationNext>();
			s.goldCount = 3;
			s.durationDiffuse = s.durationMove = 0.2f;
			s.delay1 = s.delay2 = s.waitDuration = 0.1f;
		});
		v.GuideItem = Item("");
		Press(v);
		Assert.False(v.parentButton.activeSelf || v.spriteShadow.gameObject.activeSelf);
		Transform coins = v.spriteGold.transform.parent;
		Vector3 at = new Vector3(-400, 500, -10);
		Assert.Equal(4, coins.childCount);
		GameObject late = coins.GetChild(3).gameObject;
		// While inactive, the late coin gets no Update from Engine.Step and any coroutine it runs
		// is dropped, so the effect has to wait for it.
		late.SetActive(false);
		Engine.Run(0.8f);
		Near(at, coins.GetChild(1).localPosition);
		Assert.False(v.mEffect.activeSelf);
		late.SetActive(true);
		Engine.Run(0.8f);
		Near(at, late.transform.localPosition);
		Assert.True(v.mEffect.activeSelf);
		// The label shows the player's gold of 5 first, and the cached 105 only 1.1 s later.
		Assert.Equal("5", ui.labelGold.text);
		Engine.Run(1.1f);
		Assert.Equal("105", ui.labelGold.text);
		Assert.Equal(7, GameCache.lastestGuideId);
		Assert.False(v);
	}

	[Fact]
	public void GuideManagerTellsEachListenerAndFindsOnlyLiveNotifies() {
		GuideManager g = GuideManager.instance;
		Ear a = new Ear(), b = new Ear();
		g.registHandle(a);
		g.registHandle(b);
		// Each Ear unregisters itself when it is told, so the second call reaches neither of them
		// and both totals stay at 7.
		g.handleGuide(Item("0"));
		g.handleGuide(Item("0"));
		Assert.Equal(new[] { 7, 7 }, new[] { a.told, b.told });
		Assert.Equal(7, GameCache.lastestGuideId);

		FunctionNotify x = new GameObject().AddComponent<FunctionNotify>(), y = new GameObject().AddComponent<FunctionNotify>();
		x.FunctionId = 30;
		y.FunctionId = 31;
		Assert.Same(y, g.findNotify(31));
		Assert.Null(g.findNotify(32));
		y.CallbackNotify();
		// Destroy only queues x; Engine.Step empties the queue before its frame, so x is gone for
		// the lookup of 30.
		Object.Destroy(x.gameObject);
		Engine.Step();
		Assert.Null(g.findNotify(31));
		Assert.Null(g.findNotify(30));
	}
}
