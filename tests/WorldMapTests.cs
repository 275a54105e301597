/*
 * Tests ConquerMapItem2, a world-map tile, and two small behaviours, CameraFocus and BirdControl.
 * Tile registers the three stage UI prefabs (locked, new, unlocked), the flag prefabs 41408–41412,
 * the box and city prefabs and the land materials. It then builds a tile with a renderer, a
 * collider, two points and flag, box and tree roots. Tests drive the tile through setState, Data,
 * UpdateCollectResponse, CollectResponse, setDungeonModelItem, SetCountryColor and Release,
 * usually stepping one frame before reading the UI, materials, children, guide registrations or
 * GameServer.Requests.
 */
using com.think.data.cache.cd;
using com.think.data.cache.general;
using com.think.game.map;
using com.think.manager.guide;
using com.think.messages;
using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest {
	/// <summary>
	/// Registers the material under world/worldmap/Materials/name so the tile can load it;
	/// Renderer.materials hands back copies named "name (Instance)".
	/// </summary>
	static Material Mat(string name) {
		Material m = new Material(null) { name = name };
		Engine.Register("world/worldmap/Materials/" + name, m);
		return m;
	}

	static Transform Node(Component parent, string name) {
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		return t;
	}

	static void StageUI(Def.P_ID id, string name) {
		Prefab((int)id, () => {
			GameObject go = new GameObject(name);
			MapUIItem2 ui = go.AddComponent<MapUIItem2>();
			ui._Notify = go.AddComponent<FunctionNotify>();
			ui.spriteResource = Child<UISprite>(go, "icon");
			ui.spriteBackground = Child<UISprite>(go, "bg");
			ui.labelName = Child<UILabel>(go, "name");
			ui.labelAwardTip = Child<UILabel>(go, "tip");
			return go;
		});
	}

	static ConquerMapItem2 Tile() {
		StageUI(Def.P_ID.STAGE_UNLOCK, "StageName");
		StageUI(Def.P_ID.STAGE_NEW, "StageName New");
		StageUI(Def.P_ID.STAGE_LOCK, "StageName Off");
		for (int id = 41408; id <= 41412; id++) Prefab(id, () => new GameObject("flag" + id).AddComponent<FlagItem2>().gameObject);
		// The box prefab is box → lid → gold, with BoxItem2 on the innermost node; the factory
		// returns the outer box.
		Prefab((int)Def.P_ID.WORD_BOX, () => Node(Node(new GameObject("box").transform, "lid"), "gold").gameObject.AddComponent<BoxItem2>().transform.parent.parent.gameObject);
		Prefab((int)Def.P_ID.WORLD_DUNGEON, () => new GameObject("city").AddComponent<DungeonItem2>().gameObject);
		Mat("land_1"); Mat("land_2");
		return Scene(() => {
			GameObject go = new GameObject("tile");
			// One base material, "land"; states and country colour add or swap materials around
			// it.
			go.AddComponent<Renderer>().materials = new[] { Mat("land") };
			go.AddComponent<Collider>();
			ConquerMapItem2 tile = go.AddComponent<ConquerMapItem2>();
			tile.points = new[] { Child<ConquerPointItem2>(go, "p0"), Child<ConquerPointItem2>(go, "p1") };
			tile.transformFlag = Node(tile, "flag");
			tile.transformBox = Node(tile, "box");
			tile.treeRoot = Node(tile, "trees");
			return tile;
		});
	}

	static Material[] Mats(ConquerMapItem2 tile) { return tile.renderer.materials; }

	static DungeonItem2 City(ConquerMapItem2 tile) { return tile.points[0].GetComponentInChildren<DungeonItem2>(); }

	// 11 of each resource from the first'th on.
	static WorldCollectResponse Gains(int owner, int first) {
		// Index i maps to Money, Food, Forces, Exploit, Technique, Prestige and General_soul.
		// Gains(7, 0) gives 11 of each, and Gains(0, 7) gives no gains and owner 0.
		int[] v = new int[8];
		for (int i = first; i < 7; i++) v[i] = 11;
		return new WorldCollectResponse { MapID = 12, User_id = owner, Money = v[0], Food = v[1], Forces = v[2], Exploit = v[3], Technique = v[4], Prestige = v[5], General_soul = v[6] };
	}

	[Fact]
	public void DataPlacesPointsAndNamesTheGuideButton() {
		ConquerMapItem2 tile = Tile();
		tile.setState(ProvinceState.Lock, false);
		// Each Data assignment registers the tile's notify under guide id UI_WORLD_MAP_CITY_01 +
		// mapIndex. The tile is expected in GuideManager handles only for index 0.
		for (int index = 1; index >= 0; index--) {
			tile.Data = new MapDataManager.DataMapConquerItem { mapIndex = index, point = { new Vector3(1, 2), new Vector3(3, 4), new Vector3(5, 6) } };
			Engine.Step();
			Assert.Same(tile.uiItem._Notify, GuideManager.instance.findNotify((int)Def.P_ID.UI_WORLD_MAP_CITY_01 + index));
			Assert.Equal(index == 0, GuideManager.instance.handles.Contains(tile));
		}
		// The second point of the data lands on points[1]; the tile has only two points, so (5, 6)
		// has no point to go to.
		Assert.Equal(new Vector3(3, 4), tile.points[1].transform.localPosition);
	}

	[Fact]
	public void SetStateSwapsStageUiTintAndClicks() {
		ConquerMapItem2 tile = Tile();
		tile.setState(ProvinceState.Lock, false);
		Engine.Step();
		Assert.StartsWith("StageName Off", tile.uiItem.name);
		// Locked: the off UI, a single material with red tinted to 129/255, and clicks disabled.
		Assert.Equal(129 / 255f, Assert.Single(Mats(tile)).color.r, 3);
		Assert.False(tile.collider.enabled);

		tile.setState(ProvinceState.Current, false);
		// Current adds a second material, land_1, that fades in: alpha 0.5 after 0.5 s and 1 after
		// another 0.25 s.
		Engine.Step(0.5f);
		Assert.StartsWith("StageName New", tile.uiItem.name);
		Assert.Equal("land_1 (Instance)", Mats(tile)[1].name);
		Assert.Equal(0.5f, Mats(tile)[1].color.a, 3);
		Engine.Step(0.25f);
		Assert.Equal(1f, Mats(tile)[1].color.a, 3);

		tile.setState(ProvinceState.UnLock, false);
		Engine.Step();
		// Unlocked uses the plain UI, restores full red on the base material and enables the
		// collider.
		Assert.Equal("StageName(Clone)", tile.uiItem.name);
		Assert.Equal(1f, Mats(tile)[0].color.r);
		Assert.True(tile.collider.enabled);
	}

	[Theory]
	[InlineData(0, 10686, 41408)]
	[InlineData(1, 99, 41408)]
	[InlineData(6, 10690, 41412)]
	public void OwnerFlagsTileWithFirstGainsIconUntilOwnerIsZero(int first, int banner, int flag) {
		ConquerMapItem2 tile = Tile();
		tile.setState(ProvinceState.UnLock, false);
		WorldCollectResponse resp = Gains(7, first);
		resp.Banner_icon = banner;
		tile.UpdateCollectResponse(resp, false);
		Engine.Step();
		// The flag prefab depends on Banner_icon; 10686 and 99 both give 41408, and 10690 gives
		// 41412.
		Assert.Equal("flag" + flag + "(Clone)", tile.transformFlag.GetChild(0).name);
		Assert.True(tile.isCaptured && tile.uiItem.isCapture);
		// ResourceType is the first gaining slot + 1, and the resource sprite is Param.SOURCE_ICON
		// at that slot.
		Assert.Equal(first + 1, tile.ResourceType);
		Assert.Equal(Param.SOURCE_ICON[first], tile.uiItem.spriteResource.spriteName);
		// Owner 0 removes the flag, clears the captured state and hides the resource icon.
		tile.UpdateCollectResponse(Gains(0, 7), false);
		Engine.Step();
		Assert.Equal(0, tile.transformFlag.childCount);
		Assert.False(tile.isCaptured || tile.uiItem.spriteResource.gameObject.activeSelf);
	}

	[Fact]
	public void CollectShowsFirstGainAndRestartsAwardTimer() {
		ConquerMapItem2 tile = Tile();
		tile.CollectResponse = Gains(7, 0); // UI never shown: must not throw
		tile.setState(ProvinceState.UnLock, false);
		WorldCollectResponse resp = Gains(7, 0);
		tile.CollectResponse = resp;
		Engine.Step();
		// Collecting shows a "粮食+11" tip and, as the test expects, the response's Money, Food and
		// General_soul together with ResourceType sum to zero afterwards. The award cooldown
		// restarts at 180.
		Assert.Equal("粮食+11", tile.uiItem.labelAwardTip.text);
		Assert.Equal(0, resp.Money + resp.Food + resp.General_soul + tile.ResourceType);
		Assert.Equal(180, CDTimeManager.instance.cdTimes[(byte)Def.CD_Type.AWARD_TIMER]);
	}

	[Fact]
	public void AwardDungeonBeyondPointsGetsABoxThatRequestsIt() {
		ConquerMapItem2 tile = Tile();
		tile.setState(ProvinceState.UnLock, false);
		// Dungeon i goes to slot i; 0 and 1 fill the two points, 2 is an award dungeon with no
		// point, and 3 has type 1.
		for (int i = 0; i < 4; i++) tile.setDungeonModelItem(new DungeonModelResponse { DungeonId = 100 + i, DungeonMapID = 12, DungeonType = i == 3 ? 1 : (int)Def.DungeonType.AWARD_DUNGEON }, i);
		Engine.Step();
		Assert.Equal(101, tile.points[1].Response.DungeonId);
		// The award dungeon beyond the points becomes a box, and selecting it requests dungeon 102
		// on map 12.
		tile.transformBox.GetComponentInChildren<BoxItem2>().gameObject.SendMessage("OnSelection", SendMessageOptions.RequireReceiver);
		Assert.Equal("SendDungeonRequest 7 102 0 12 False 0 True", Assert.Single(GameServer.Requests));
		// Release removes the box and the city.
		tile.Release();
		Engine.Step();
		Assert.Equal(0, tile.transformBox.childCount);
		Assert.Null(City(tile));
	}

	[Theory]
	[InlineData(ProvinceState.UnLock)]
	[InlineData(ProvinceState.Current)]
	public void FirstCityGuideStepBuildsTheMainCity(ProvinceState state) {
		GeneralManager.instance.SixSecGeneralList.guideIdGetFirstCity = 5;
		ConquerMapItem2 tile = Tile();
		tile.Data = new MapDataManager.DataMapConquerItem();
		tile.setState(state, false);
		Assert.Null(City(tile));
		// The guide step whose Id matches guideIdGetFirstCity builds the main city on points[0]
		// once the tile is unlocked; a tile in Current state waits until it is unlocked.
		GuideManager.instance.handleGuide(new GuideItem { Id = 5 });
		if (state != ProvinceState.UnLock) {
			Assert.Null(City(tile));
			tile.setState(ProvinceState.UnLock, false);
		}
		Engine.Step();
		Assert.Same(tile.points[0], City(tile).point);
		Assert.Equal("主城", tile.uiItem.labelName.text);
	}

	[Theory]
	[InlineData(1, 0f, 0.8f, 1f, false)]
	[InlineData(2, 0.48f, 1f, 0f, false)]
	[InlineData(3, 1f, 57 / 255f, 31 / 255f, false)]
	[InlineData(1, 0f, 0.8f, 1f, true)]
	public void CountryTintsTheCountryMaterialUnlessFighting(int country, float r, float g, float b, bool fighting) {
		ConquerMapItem2 tile = Tile();
		tile.setState(fighting ? ProvinceState.Current : ProvinceState.UnLock, false);
		// Outside Current state the base material becomes land_2 with the country's colour; a
		// second call changes nothing. In Current state the base stays "land".
		tile.SetCountryColor(country);
		tile.SetCountryColor(country); // a second time keeps the country material
		Engine.Step();
		Color c = Mats(tile)[0].color;
		Assert.Equal(fighting ? "land (Instance)" : "land_2 (Instance)", Mats(tile)[0].name);
		Assert.Equal(new[] { r, g, b }, new[] { c.r, c.g, c.b });
	}

	[Fact]
	public void CameraFocusClosesOnItsCenterEachFrame() {
		Transform center = new GameObject("center").transform;
		center.localPosition = new Vector3(10, 0, 0);
		CameraFocus focus = new GameObject("camera").AddComponent<CameraFocus>();
		focus.center = center;

		// One 1/48 s step covers half the distance to the center, 0 → 5; after 1 s the camera has
		// reached x 10.
		Engine.Step(1f / 48);
		Assert.Equal(5f, focus.transform.localPosition.x, 3);
		Engine.Run(1);
		Assert.Equal(10f, focus.transform.localPosition.x, 3);
	}

	[Fact]
	public void CameraFocusDestroyThisSnapsAfterHalfASecond() {
		CameraFocus focus = new GameObject("camera").AddComponent<CameraFocus>();
		focus.center = new GameObject("center").transform;
		focus.center.localPosition = new Vector3(10, 0, 0);
		focus.smoothSpeed = 0.6f;
		// With smoothSpeed 0.6 the camera is still short of halfway at 0.45 s. By 0.55 s it has
		// snapped onto the center and the component is gone, while its GameObject remains.
		focus.DestroyThis();
		Engine.Run(0.45f);
		Assert.True(focus.transform.localPosition.x < 5);
		Engine.Run(0.1f);
		Assert.Equal(10f, focus.gameObject.transform.localPosition.x, 3);
		Assert.True(!focus && focus.gameObject);
	}

	[Fact]
	public void BirdActivatesTheNextAtItsTime() {
		GameObject next = new GameObject("bird2"), bird = new GameObject("bird1");
		next.SetActive(false);
		bird.AddComponent<Animation>().clip = new AnimationClip();
		BirdControl control = bird.AddComponent<BirdControl>();
		control.mNextBrid = next;
		// The next bird stays inactive until 2 s have passed; then it becomes active and this bird
		// deactivates.
		control.nextBridTime = 2;
		Engine.Run(1.9f);
		Assert.False(next.activeSelf);
		Engine.Run(0.2f);
		Assert.True(next.activeSelf && !bird.activeSelf);
	}
}
