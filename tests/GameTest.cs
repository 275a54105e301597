// Base of the tests: a fresh stand-in world and fresh game caches for each test, and the host's
// way of making the objects that scenes and prefabs would hold.
using System;
using com.think.data.cache.cd;
using com.think.data.cache.general;
using com.think.data.cache.player;
using com.think.data.MixedRule;
using com.think.game.map;
using com.think.manager.guide;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected GameTest() {
		Engine.Reset();
		SceneManager.Instance = new SceneManager();
		GuideManager.instance = new GuideManager();
		PlayerManager.instance = new PlayerManager();
		GeneralManager.instance = new GeneralManager();
		CDTimeManager.instance = new CDTimeManager();
		MixedRuleManager.instance = new MixedRuleManager();
		WordMap.instance = new WordMap();
		GameCache.lastestGuideId = 0;
		GameCache.cachedGold = 0;
	}

	/// <summary>Builds a prefab out of the frame loop and registers it under its id.</summary>
	protected static GameObject Prefab(int id, Func<GameObject> build) {
		GameObject prefab = Engine.Build(build);
		Engine.Register("prefab/" + id, prefab);
		return prefab;
	}

	/// <summary>Builds a scene's objects, then loads them (Awake runs with the fields set).</summary>
	protected static T Scene<T>(Func<T> build) where T : Component {
		T built = Engine.Build(build);
		Engine.Load(built.gameObject);
		return built;
	}

	protected static T Child<T>(GameObject parent, string name) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}
}
