/*
 * Tests the stronghold screen, scene 60210, which shows the boss, cities, rewards and an enter
 * button for one map. Open puts the player at map_id 3, registers the boss texture and the general
 * and adviser city prefabs plus the dungeon map (60220), then loads the screen. Data comes either
 * from SItem directly or from MapId, which looks the map up in WordMap.instance.strongholds. Item
 * builds a StrongholdItem from a city letter string and reward strings, and AssertShows compares
 * the screen against expected title, city names and reward rows.
 */
using System.Collections.Generic;
using System.Linq;
using com.think.data.cache.player;
using com.think.game.manager.model;
using com.think.game.map;
using UnityEngine;
using Xunit;

public class StrongholdTests : GameTest {
	/// <summary>
	/// Names that cloned city prefabs get, since Unity appends "(Clone)" to instantiated objects.
	/// </summary>
	const string G = "city - Item - General(Clone)", A = "adviser(Clone)";
	readonly Texture2D boss = new Texture2D(1, 1);

	static GameObject Node(GameObject parent, string name) {
		var go = new GameObject(name); go.transform.parent = parent.transform; return go;
	}

	static void City(int id, string name) {
		Prefab(id, () => { GameObject go = new GameObject(name); go.AddComponent<CityInfoScript>().labelName = Child<UILabel>(go, "name"); return go; });
	}

	// The screen (id 60210) with the player at map_id 3.
	NewConquerMapViewScript Open() {
		PlayerManager.instance.SetProperty(Property.map_id, 3);
		Engine.Register("Look/lvbu", boss);
		City(Param.CONQUER_CITY_GENERAL, "city - Item - General");
		City(Param.CONQUER_CITY_ADVISER, "adviser");
		Prefab(60220, () => new GameObject("dungeon").AddComponent<DungeonMapViewScript>().gameObject);
		Prefab(60210, () => {
			GameObject go = new GameObject("stronghold");
			var v = go.AddComponent<NewConquerMapViewScript>();
			v.labelTitle = Child<UILabel>(go, "title");
			v.labelPlayerName = Child<UILabel>(go, "boss");
			v.spriteBossIcon = Child<UITexture>(go, "bossIcon");
			v.adviserIcon = Child<UISprite>(go, "adviser");
			v.mUI = Child<UIAtlas>(go, "atlas");
			v.transCity = new List<Transform>();
			// Three city slots; a slot with no child has no city placed in it.
			for (int i = 0; i < 3; i++) v.transCity.Add(Node(go, "slot").transform);
			v.buttonEvent = Child<UIButtonEventScript>(go, "enter");
			v.buttonEvent.target = go; v.buttonEvent.functionName = "OnInputCity";
			// The reward template has a label, a sprite and a texture as children 0, 1 and 2, in
			// the order Shown reads them.
			v.objResourse = Node(Node(go, "rewards"), "reward");
			Child<UILabel>(v.objResourse, "l"); Child<UISprite>(v.objResourse, "s"); Child<UITexture>(v.objResourse, "t");
			v.objCityDetail = Node(go, "detail");
			v.labelCityName = Child<UILabel>(v.objCityDetail, "name");
			v.labelCityDetail = Child<UILabel>(v.objCityDetail, "text");
			v.objCityDetail.SetActive(false);
			return go;
		});
		return SceneManager.Instance.loadScene<NewConquerMapViewScript>(60210);
	}

	// cities: G = no adviser; rewards: "name num icon".
	static StrongholdItem Item(int mapId, string cities, params string[] rewards) {
		var s = new StrongholdItem { MapId = mapId, StrongholdName = "Hulao", BossName = "Lu Bu", BossIcon = "lvbu" };
		// 'G' gives a city with no adviser; any other letter gives adviser "a". Cities are named
		// c0, c1, … in order.
		foreach (char a in cities) s.Citys.Add(new CityItem { CityName = "c" + s.Citys.Count, CityDetail = "d", GeneralAdviser = a == 'G' ? null : "a" });
		foreach (string[] p in rewards.Select(r => r.Split(' '))) s.ResourcesItems.Add(new ResourcesItem { ResourcesName = p[0], ResourcesNum = p[1], ResourcesIcon = p[2] });
		return s;
	}

	// "label icons @y"
	static string Shown(Transform r) {
		// e.g. "gold+500 s @125": the label text, the names of whichever of the sprite and texture
		// children are active, and the row's local y.
		string s = r.GetChild(0).GetComponent<UILabel>().text;
		for (int i = 1; i < 3; i++) s += r.GetChild(i).gameObject.activeSelf ? " " + r.GetChild(i).name : "";
		return s + " @" + r.localPosition.y;
	}

	void AssertShows(NewConquerMapViewScript v, string title, string[] cities, params string[] rewards) {
		// Checks the title, the boss name and that slot 1 holds the city named "c1".
		Assert.Equal(title + " Lu Bu c1", v.labelTitle.text + " " + v.labelPlayerName.text + " " + v.transCity[1].GetComponentInChildren<UILabel>().text);
		Assert.Same(boss, v.spriteBossIcon.material.mainTexture);
		Assert.Equal(cities, v.transCity.Where(t => t.childCount > 0).Select(t => t.GetChild(0).name));
		Transform p = v.objResourse.transform.parent;
		Assert.Equal(rewards, Enumerable.Range(0, p.childCount).Select(i => Shown(p.GetChild(i))));
	}

	[Fact]
	public void SItemShowsBossCitiesRewardsAndLitEnter() {
		var v = Open();
		v.SItem = Item(3, "GAA", "gold 500 10701", "主城 1 10720");
		Engine.Step();
		// The count 1 is left out of "主城", which is drawn with its texture; gold uses its sprite.
		// Rows go down from y 125 to 80.
		AssertShows(v, "Hulao", new[] { G, A, A }, "gold+500 s @125", "主城 t @80");
		Assert.True(v.buttonEvent.gameObject.activeSelf && v.adviserIcon.gameObject.activeSelf);
		// When shown, the enter button gets a "HighLight" child first.
		Assert.Equal("HighLight", v.buttonEvent.transform.GetChild(0).name);
	}

	// enter, adviser icon, third slot's cities, reward y
	[Theory, InlineData(4, "AAA", "False True 1 0"), InlineData(3, "AAG", "True False 0 -206")]
	public void SItemHidesEnterAboveMapIdAndIconsForAGeneralThirdCity(int mapId, string cities, string shown) {
		var v = Open();
		v.SItem = Item(mapId, cities, "gold 500 10701");
		Engine.Step();
		Assert.Equal(shown, string.Join(" ", v.buttonEvent.gameObject.activeSelf, v.adviserIcon.gameObject.activeSelf,
			v.transCity[2].childCount, v.objResourse.transform.localPosition.y));
	}

	[Theory, InlineData(1, true), InlineData(0, false)]
	public void MapIdFillsFromWordMapAndShowsEnterUpToNextMap(int current, bool shown) {
		PlayerManager.instance.WorldCurrentMapId = current;
		WordMap.instance.strongholds.Add(Item(2, "AG", "food 2 10702", "men 3 10703"));
		var v = Open();
		v.MapId = 2;
		AssertShows(v, "冀州", new[] { A, G }, "food+2 s @125", "men+3 s @80");
		Assert.Equal(shown, v.buttonEvent.gameObject.activeSelf);
	}

	[Theory, InlineData("1", "gold"), InlineData("x3", "goldx3"), InlineData("12", "gold+12")]
	public void RewardTextAddsOnlyCountsOverOneAndKeepsUnparsableText(string num, string label) {
		WordMap.instance.strongholds.Add(Item(1, "A", "gold " + num + " 10701"));
		var v = Open();
		v.MapId = 1;
		Assert.Equal(label, v.objResourse.GetComponentInChildren<UILabel>().text);
	}

	[Fact]
	public void ClickingACityOpensItsDetailUntilClosed() {
		WordMap.instance.strongholds.Add(Item(1, "AA"));
		var v = Open();
		v.MapId = 1;
		// Clicking the city in slot 1 opens the detail with that city's name and detail text.
		v.transCity[1].GetChild(0).gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Assert.Equal("True c1 d", string.Join(" ", v.objCityDetail.activeSelf, v.labelCityName.text, v.labelCityDetail.text));
		v.gameObject.SendMessage("OnCloseDetail", SendMessageOptions.RequireReceiver);
		Assert.False(v.objCityDetail.activeSelf);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void EnterClosesScreenAndAsksForTheDungeonMap(bool dungeonOpen) {
		var v = Open();
		var open = dungeonOpen ? SceneManager.Instance.loadScene<DungeonMapViewScript>(60220) : null;
		v.SItem = Item(3, "AAA");
		v.buttonEvent.gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Engine.Step();
		// Entering destroys the screen, clears highLights and sends one dungeon request for map 3.
		Assert.True(v == null && SceneManager.Instance.highLights.Count == 0);
		Assert.Equal(new[] { "SendDungeonRequest 0 3 0 0 False 0 True" }, GameServer.Requests);
		// An already open dungeon map keeps the same instance; otherwise one has been created.
		Assert.True(dungeonOpen ? DungeonMapViewScript.instance == open : DungeonMapViewScript.instance);
	}
}
