/*
 * Fills a stronghold detail view. For each city entry it instantiates a general or adviser prefab
 * under the matching transCity slot and links it back to this view. It then sets the title, boss
 * name, boss portrait and up to two resource rows. The view can be filled from a StrongholdItem or
 * from a map id looked up on the world map, and the enter button appears only for maps the player
 * has reached. Entering closes the view and either loads the dungeon map scene or, if one is
 * already open, sends it a request for this map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.think.data.cache.cd;
using com.think.data.cache.general;
using com.think.data.cache.player;
using com.think.data.prefab;
using com.think.game.manager.model;
using com.think.game.map;
using com.think.messages;
using com.think.tool.net;
using UnityEngine;

public class NewConquerMapViewScript : SceneViewer {
	public UILabel labelPlayerName;
	public UILabel labelTitle;
	public UIAtlas mUI;
	public List<Transform> transCity;
	private List<CityInfoScript> citys;
	public UIButtonEventScript buttonEvent;
	public UITexture	spriteBossIcon;
	public UISprite 		adviserIcon;
	public GameObject 	objResourse;
	public GameObject 	objCityDetail;
	public UILabel 		labelCityName;
	public UILabel 		labelCityDetail;
	private StrongholdItem sItem;
	private int mapId;
	/// <summary>
	/// Highlight id taken from the low 32 bits of the current time; OnBack uses it to close the
	/// same highlight that SItem opened.
	/// </summary>
	private int buttonLightId = (int)(Utils.getCurrentTime() & 0xFFFFFFFFL);

	public StrongholdItem SItem {
		set {
			sItem = value;
			if (sItem != null) {
				mapId = sItem.MapId;
				labelTitle.text = sItem.StrongholdName;
				if (citys == null) {
					citys = new List<CityInfoScript>();
				}
				// Needs at least as many transCity slots as cities, and each call appends more
				// entries to citys.
				for (int i = 0; i < sItem.Citys.Count; i++) {
					// Cities without a GeneralAdviser use the general prefab, and the others use
					// the adviser prefab.
					GameObject city = Utils.getInst(transCity [i].gameObject, PrefabComponentManager.instance.GetPrefabComponent (sItem.Citys [i].GeneralAdviser == null ? Param.CONQUER_CITY_GENERAL : Param.CONQUER_CITY_ADVISER));
					CityInfoScript c = city.GetComponent<CityInfoScript>();
					c.CItem = sItem.Citys[i];
					c.MParnt = this;
					citys.Add(c);
				}
				labelTitle.text = sItem.StrongholdName;
				labelPlayerName.text = sItem.BossName;
				// Each call creates a new material for the boss portrait, loaded from Look/ plus
				// the boss icon name.
				Material material = new Material (Shader.Find ("Unlit/Transparent Colored"));
				material.mainTexture = Utils.LoadTextureAsResource ("Look/" + sItem.BossIcon);
				spriteBossIcon.material = material;
				if (sItem.ResourcesItems.Count > 0) {
					Utils.SetActive(objResourse, true);
					objResourse = GetResour(objResourse, sItem.ResourcesItems [0]);
					GameObject go = null;
					if (sItem.ResourcesItems.Count > 1) {
						// A second resource row is cloned from the first under the same parent,
						// and the two rows are stacked at y 125 and y 80.
						go = GetResour(Utils.getInst(objResourse.transform.parent.gameObject, objResourse, objResourse.transform), sItem.ResourcesItems [1]);

						objResourse.transform.localPosition = new Vector3(0,125,0);
						go.transform.localPosition = new Vector3(0,80,0);
					}
				}
				// The button and its highlight appear only when this map id is at or below the
				// player's stored map_id.
				if (mapId <= Convert.ToInt32 (PlayerManager.instance.GetProperty (Property.map_id))) {
					Utils.SetActive (buttonEvent.gameObject, true);
					SceneManager.Instance.createHighLight (buttonLightId, buttonEvent.transform, 1, 1, 0, 1);
				}
				else{
					Utils.SetActive (buttonEvent.gameObject, false);
				}

				// When the third slot holds a general prefab clone, HideIcons removes it, hides
				// the adviser icon and moves the resource row.
				if (transCity [2].GetChild (0).name == "city - Item - General(Clone)") {
					HideIcons ();
				}
			}
		}
	}

	public void HideIcons(){
		Destroy (transCity [2].GetChild (0).gameObject);
		adviserIcon.gameObject.SetActive (false);
		objResourse.transform.localPosition = new Vector3 (-191f, -206f, 0f);
	}

	public override void OnBack ()
	{
		SceneManager.Instance.closeHightLight (buttonLightId);
		base.OnBack ();
	}

	public int  MapId {
		set {
			mapId = value;
			// Unlike SItem, the title comes from Param.countyIntroduceName at mapId - 1, so map 1
			// uses entry 0.
			StrongholdItem sItem = WordMap.instance.GetStrongholdItem(mapId);
			if (sItem != null) {
				labelTitle.text = sItem.StrongholdName;
				if (citys == null) {
					citys = new List<CityInfoScript>();
				}
				for (int i = 0; i < sItem.Citys.Count; i++) {
					GameObject city = Utils.getInst(transCity [i].gameObject, PrefabComponentManager.instance.GetPrefabComponent (sItem.Citys [i].GeneralAdviser == null ? Param.CONQUER_CITY_GENERAL : Param.CONQUER_CITY_ADVISER));
					CityInfoScript c = city.GetComponent<CityInfoScript>();
					c.CItem = sItem.Citys[i];
					c.MParnt = this;
					citys.Add(c);
				}
				labelTitle.text = Param.countyIntroduceName[(mapId - 1)];
				labelPlayerName.text = sItem.BossName;
				Material material = new Material (Shader.Find ("Unlit/Transparent Colored"));
				material.mainTexture = Utils.LoadTextureAsResource ("Look/" + sItem.BossIcon);
				spriteBossIcon.material = material;
				if (sItem.ResourcesItems.Count > 0) {
					
					Utils.SetActive(objResourse, true);
					objResourse = GetResour(objResourse, sItem.ResourcesItems [0]);
					GameObject go = null;
					if (sItem.ResourcesItems.Count > 1) {
						go = GetResour(Utils.getInst(objResourse.transform.parent.gameObject, objResourse, objResourse.transform), sItem.ResourcesItems [1]);
						objResourse.transform.localPosition = new Vector3(0,125,0);
						go.transform.localPosition = new Vector3(0,80,0);
					}
				}
			}
			// The button is allowed one map beyond the player's current world map, and no
			// highlight is created, even when the lookup fails.
			Utils.SetActive(buttonEvent.gameObject, mapId <= (PlayerManager.instance.WorldCurrentMapId+1));
		}
	}
	/// <summary>
	/// The label is the name plus "+count" when the count parses above 1; counts of 0 or 1 show the
	/// name only, and a count that does not parse is appended as it stands. Icon 10720 keeps the
	/// sprite's existing atlas, and every other icon switches to mUI.
	/// </summary>
	private GameObject GetResour(GameObject o, ResourcesItem rI){
		StringBuilder b = new StringBuilder();
		b.Append(rI.ResourcesName);
		try{
			int c = int.Parse(rI.ResourcesNum);
			if(c>1){
				b.Append("+");
				b.Append(c);
			}
		}catch(Exception){
			b.Append(rI.ResourcesNum);
		}
		o.GetComponentInChildren<UILabel>().text = b.ToString();
		if(int.Parse(rI.ResourcesIcon)!=10720)
			o.GetComponentInChildren<UISprite>().atlas = mUI;
		o.GetComponentInChildren<UISprite>().spriteName = rI.ResourcesIcon;
        // A label containing "主城" keeps the texture and hides the sprite; any other label hides
        // the texture instead.
        if (b.ToString().Contains("主城"))
        {
            o.GetComponentInChildren<UISprite>().gameObject.SetActive(false);
        }
        else
        {
            o.GetComponentInChildren<UITexture>().gameObject.SetActive(false);
        }
		return o;
	}

	internal void CheckCityDetail (string cityName, string cityDetailInfo)
	{
		// Shows the detail panel with the given name and text; OnCloseDetail hides it again.
		Utils.SetActive (objCityDetail, true);
		labelCityDetail.text = cityDetailInfo;
		labelCityName.text = cityName;
	}
	private void OnCloseDetail(){
		Utils.SetActive (objCityDetail, false);
	}
	private void OnInputCity(){
		// OnBack runs first, so the highlight is closed before the scene changes.
		OnBack ();
		// If no dungeon map view exists, one is loaded and given mapId; otherwise the open view is
		// sent a request for this map.
		if (DungeonMapViewScript.instance == null) {
			SceneManager.Instance.loadScene<DungeonMapViewScript>(60220).MapId = mapId;
		} else {
			RequestFactory.sendDungeonRequest (0, mapId, 0, 0, false, 0);
		}
	}
}
