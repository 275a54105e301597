/*
 * Tests the hero-selection marquee screen, scene 50125. Open registers prefabs for the marquee,
 * the single-hero screen (60305) and a main scene (50110), and seeds four generals and three tip
 * lines. It then loads the marquee and steps one frame. The tests advance game time with
 * Engine.Run and Engine.Step and read the results from SceneManager.Instance.scenes, the views'
 * widgets and GameServer.Requests. They check the card-by-card highlight cycle, the choose and
 * rechoose flows on the hero screen, and how a card animates when its Selected flag changes.
 */
using System.Linq;
using com.think.data.cache.general;
using com.think.data.MixedRule;
using com.think.manager.guide;
using UnityEngine;
using Xunit;

public class HeroTests : GameTest {
	/// <summary>
	/// Creates a named child under parent with the requested active state; the guide root, the
	/// content node and each card's effect start inactive so the tests can see the view switch them
	/// on.
	/// </summary>
	static GameObject Go(GameObject parent, string name, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Builds a disabled 0.5 s TweenPosition on a "panel" child whose position and from both start
	/// at y = from, so nothing moves until the view enables it; receiver gets the tween's finish
	/// event (the view root for the bottom panel, none for the top).
	/// </summary>
	static TweenPosition Slide(GameObject parent, float from, GameObject receiver) {
		TweenPosition t = Child<TweenPosition>(parent, "panel");
		t.transform.localPosition = t.from = new Vector3(0, from, 0);
		t.duration = 0.5f;
		t.eventReceiver = receiver;
		t.enabled = false;
		return t;
	}

	/// <summary>
	/// Card i sits at x = 200 * i with pos equal to that position, so the highlight's z push and
	/// scale can be checked against a known base; the mask starts at alpha 0 and the effect starts
	/// hidden.
	/// </summary>
	static SixSecGeneralItem Card(GameObject parent, int i) {
		SixSecGeneralItem c = Child<SixSecGeneralItem>(parent, "card" + i);
		c.transform.localPosition = c.pos = new Vector3(200 * i, 0, 0);
		c.labelName = Child<UILabel>(c.gameObject, "name");
		c.spriteSpecial = Child<UISprite>(c.gameObject, "spec");
		c.spriteIcon = Child<UISprite>(c.gameObject, "icon");
		UISprite mask = Child<UISprite>(c.gameObject, "mask");
		mask.alpha = 0;
		c.mObjMask = mask.gameObject;
		c.mOjbEffect = Go(c.gameObject, "effect", false);
		return c;
	}

	// Opens the hero marquee (50125) as the server's data would feed it and runs its Start.
	static SixSecView Open() {
		// Four generals are seeded but only three cards exist, so the marquee index cycles 0, 1, 2
		// and the cards show the first three names.
		for (int i = 0; i < 4; i++) GeneralManager.instance.SixSecGeneralList.generals.Add(new SSGeneralItem {
			generalId = 100 + i, generalName = "H" + i, generalSpec = 10 + i, generalIcon = 20 + i,
			generalTalk = "T" + i, generalSpecialDesc = "S" + i, generalImage = "img" + i });
		// Three newline-separated tips; the test expects mLblGenDesc to show "tip" + index of the
		// highlighted card.
		MixedRuleManager.instance.contents[3] = "tip0\ntip1\ntip2";
		// Card 1's general has generalImage "img1"; the hero screen is expected to show exactly
		// this texture.
		Engine.Register("guide/img1", new Texture2D(4, 4));
		Prefab(50110, () => new GameObject("main").AddComponent<SceneViewer>().gameObject);
		Prefab(60305, () => {
			SixSecGeneralView h = new GameObject("hero").AddComponent<SixSecGeneralView>();
			h.texture = Child<UITexture>(h.gameObject, "image");
			h.labelName = Child<UILabel>(h.gameObject, "name");
			h.labelTalk = Child<UILabel>(h.gameObject, "talk");
			h.labelType = Child<UILabel>(h.gameObject, "type");
			return h.gameObject;
		});
		Prefab(50125, () => {
			SixSecView v = new GameObject("sixSec").AddComponent<SixSecView>();
			GameObject r = v.gameObject;
			v.generals = new[] { Card(r, 0), Card(r, 1), Card(r, 2) };
			v.parentGuide = Go(r, "guide", false);
			GameObject bottom = Go(v.parentGuide, "bottom");
			bottom.transform.localPosition = new Vector3(0, -300, 0);
			v.tweenPositionBottom = Slide(bottom, -200, r);
			v.tweenPositionTop = Slide(v.parentGuide, 200, null);
			v.parentGuideContent = Go(r, "content", false);
			v.mBg = Child<UITexture>(r, "bg");
			v.mLblGenDesc = Child<UILabel>(r, "tip");
			return r;
		});
		// GuideItem is set before the Start step; its Id 77 is expected later in
		// GameCache.lastestGuideId once a hero is chosen.
		SixSecView view = SceneManager.Instance.loadScene<SixSecView>(50125);
		view.GuideItem = new GuideItem { Id = 77 };
		Engine.Step();
		return view;
	}

	[Fact]
	public void MarqueeHighlightsCardByCardThenOpensTheSelectedHero() {
		SixSecView v = Open();
		SixSecGeneralItem[] c = v.generals;
		// Card 2's special and icon sprite names are its generalSpec and generalIcon (12 and 22)
		// turned into text.
		Assert.Equal("H0 H1 H2 12 22", string.Join(" ", c.Select(g => g.labelName.text)) + " " + c[2].spriteSpecial.spriteName + " " + c[2].spriteIcon.spriteName);
		Assert.True(c[0].Selected);
		// 0.6 s is past the 0.5 s slide, so the bottom panel has reached its end, local y 300, and
		// the guide content is shown.
		Engine.Run(0.6f);
		Assert.Equal(300, v.tweenPositionBottom.transform.localPosition.y, 3);
		Assert.True(v.parentGuideContent.activeSelf);

		Engine.Run(2.1f);
		int m = 1;
		// Each pass checks the current highlight, then runs 2 s more; e.g. at m = 1 card 1 is
		// highlighted with "tip1", and at m = 3 it wraps back to card 0. The loop stops once the
		// hero screen has opened.
		for (; !SceneManager.Instance.scenes.ContainsKey(60305); m++, Engine.Run(2)) {
			int i = m % 3;
			Assert.Equal(i, v.index);
			Assert.Equal("tip" + i, v.mLblGenDesc.text);
			for (int k = 0; k < 3; k++) {
				bool on = k == i;
				Assert.Equal(on, c[k].Selected);
				// Only the highlighted card is pushed to z −10, scaled to 1.2, given mask alpha
				// 115/255 and its effect; every other card is back at z 0, scale 1, alpha 0,
				// effect off.
				Assert.Equal(on ? -10 : 0, c[k].transform.localPosition.z, 3);
				Assert.Equal(on ? 1.2f : 1, c[k].transform.localScale.x, 3);
				Assert.Equal(on ? 115 / 255f : 0, c[k].mObjMask.GetComponent<UISprite>().alpha, 3);
				Assert.Equal(on, c[k].mOjbEffect.activeSelf);
			}
		}
		Assert.InRange(m, 9, 11);
		SixSecGeneralView hero = (SixSecGeneralView)SceneManager.Instance.scenes[60305];
		// m was incremented once more before the loop found the screen, so (m − 1) % 3 is the card
		// highlighted in the last checked pass, and that is the hero shown.
		Assert.Equal("H" + (m - 1) % 3, hero.labelName.text);
		Assert.True(c[(m - 1) % 3].Selected);
		Assert.All(c, g => Assert.Equal(0, g.transform.localPosition.z, 3));
		Assert.Equal(0.5f, v.mBg.alpha);
		Assert.False(v.parentGuide.activeSelf);
		// Six more seconds leave marqueeNum and the open hero screen unchanged, so the marquee has
		// stopped for good.
		Engine.Run(6);
		Assert.Equal(m, v.marqueeNum);
		Assert.Same(hero, SceneManager.Instance.scenes[60305]);
	}

	[Fact]
	public void HeroScreenShowsTheHeroRechoiceClosesChoiceRecruits() {
		SixSecView v = Open();
		Engine.Run(1.1f);
		GameObject card = v.generals[1].gameObject;
		// RequireReceiver makes the test fail if no component on the card handles the message.
		card.SendMessage("OnActive", SendMessageOptions.RequireReceiver);
		SixSecGeneralView h = (SixSecGeneralView)SceneManager.Instance.scenes[60305];
		h.gameObject.SendMessage("OnReChoice", SendMessageOptions.RequireReceiver);
		Engine.Step();
		// Unity's bool conversion is false for a destroyed object, so this checks that the hero
		// screen closed while the marquee stayed open.
		Assert.False(h);
		Assert.True(v);
		Assert.Empty(GameServer.Requests);

		card.SendMessage("OnActive", SendMessageOptions.RequireReceiver);
		h = (SixSecGeneralView)SceneManager.Instance.scenes[60305];
		Assert.Equal("H1 T1 S1", h.labelName.text + " " + h.labelTalk.text + " " + h.labelType.text);
		Assert.Same(Resources.Load("guide/img1"), h.texture.material.mainTexture);
		h.gameObject.SendMessage("OnChoice", SendMessageOptions.RequireReceiver);
		Engine.Step();
		// Choosing sends exactly one recruit request, records the guide id, closes both screens
		// and leaves 50110 as the only, default and locked scene.
		Assert.Equal(new[] { "SendPlayerRecruitGeneralRequest 8 101 0 255" }, GameServer.Requests);
		Assert.Equal(77, GameCache.lastestGuideId);
		Assert.False(h);
		Assert.False(v);
		SceneManager s = SceneManager.Instance;
		Assert.Equal(new[] { 50110 }, s.scenes.Keys);
		Assert.Equal(new[] { 50110 }, s.sceneIds);
		Assert.Equal(50110, s.defaultSceneId);
		Assert.Contains(50110, s.lockedIds);
	}

	[Fact]
	public void CardAnimatesOnlyWhenSelectedChanges() {
		SixSecGeneralItem[] c = Open().generals;
		Engine.Run(0.25f);
		TweenPosition raise = c[0].GetComponent<TweenPosition>();
		// Both assignments repeat each card's current state, so card 0 keeps its running raise
		// tween and card 1 gets no tween at all.
		c[0].Selected = true;
		c[1].Selected = false;
		Assert.Same(raise, c[0].GetComponent<TweenPosition>());
		Assert.Null(c[1].GetComponent<TweenPosition>());
		float z = c[0].transform.localPosition.z;
		// At 0.25 s the raise is halfway through, so z lies strictly between the base 0 and the
		// raised −10.
		Assert.InRange(z, -9, -1);
		c[0].Selected = false;
		// Deselecting reuses the same tween and starts it from the current z rather than from the
		// fully raised position.
		Assert.Equal(z, c[0].GetComponent<TweenPosition>().from.z);
		Engine.Run(0.6f);
		Assert.Equal(0, c[0].transform.localPosition.z, 3);
		Assert.Equal(1, c[0].transform.localScale.x, 3);
	}
}
