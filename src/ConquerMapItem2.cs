/*
 * Drives one province tile on the conquest world map. It loads point data, recolours its
 * renderer's materials for the current, passed or locked stage, and shows an ownership flag, a
 * resource icon and award tips from collect responses. setState turns a ProvinceState into a stage
 * prefab id, and resetPrefabId turns that id into a SetTerrainColor case. Only the tile with index
 * 0 registers for guide callbacks, and both setState and handleGuide may build the main city on
 * points[0]. Collect responses are consumed: InitCollectShow queues tips and then zeroes the
 * response's counts, so later icon lookups find no resource.
 */
using UnityEngine;
using System.Collections.Generic;
using com.think.data.prefab;
using com.think.game.map;
using com.think.messages;
using com.think.manager.guide;
using com.think.data.cache.cd;
using com.think.data.cache.general;

public class ConquerMapItem2 : MapItem2, HandleGuideListener
{

    /// <summary>
    /// Filled index by index from map data and dungeon models; points[0] also hosts the main city
    /// building.
    /// </summary>
    public ConquerPointItem2[] points;
    public Transform treeRoot;
    public string textureName;

    /// <summary>
    /// Set only by the single-argument SetTerrainColor in state 0; while it is true,
    /// SetCountryColor keeps the current-stage material and its pulse.
    /// </summary>
    public bool isFighting;
    public int curCountry;

    public Transform transformBox;
    public Transform transformFlag;

    BoxItem2 awardBox;
    FlagItem2 bannerFlag;

    /// <summary>
    /// Last state given to setState; handleGuide builds the city only when this is UnLock.
    /// </summary>
    ProvinceState mState;

    public float fov = 10;

    bool isFocusMapItem;

    public int MapID;
    /// <summary>
    /// True once a collect response names a non-zero user id; in the passed-stage case it selects
    /// the red overlay.
    /// </summary>
    public bool isCaptured;

    /// <summary>
    /// Main city instance under points[0]; a non-null value keeps it from being built twice.
    /// </summary>
    GameObject parentBuilding;
    /// <summary>
    /// Amount of the resource that translateResource picked.
    /// </summary>
    int resourceValue;

    /// <summary>
    /// 0 means no resource; otherwise a PLUNDER_TYPE value that, minus one, indexes
    /// Param.SOURCE_ICON.
    /// </summary>
    public byte ResourceType { get; set; }

    WorldCollectResponse collectResponse;

    /// <summary>
    /// Tip texts built by InitCollectShow and taken from the front by addAward.
    /// </summary>
    List<string> awardContents = new List<string>();

    public ProvinceState State
    {
        get { return mState; }
    }

    private PlayerNewPlunderMapResponse response;

    public MapDataManager.DataMapConquerItem Data
    {
        // Copies name and index, then fills points pairwise up to the shorter of the two lists, so
        // extra points or extra data entries are left untouched.
        set
        {
            MapDataManager.DataMapConquerItem item = value;
            this.mapName = item.mapName;
            index = item.mapIndex;
            // For example, with 5 points and 3 data entries, points 0 to 2 are set and points 3
            // and 4 keep their old data.
            for (int i = 0, max = points.Length, numMax = item.point.Count; i < max && i < numMax; i++)
            {
                points[i].Data = item.point[i];
            }
            if (index == 0)
            {

                // Only tile 0 registers here, while OnDestroy unregisters every tile.
                GuideManager.instance.registHandle(this);
            }
            if (uiItem != null)
            {
                // Function ids run consecutively from the first city id, so tile 3 gets that id
                // plus 3.
                uiItem.FunctionId = (int)Def.P_ID.UI_WORLD_MAP_CITY_01 + index;
            }
        }
    }

    /// <summary>
    /// MapID is read from resp before anything else, so resp must be non-null. With isCollect the
    /// gains are shown as a tip and cleared; otherwise only the resource icon is refreshed from the
    /// counts.
    /// </summary>
    public void UpdateCollectResponse(WorldCollectResponse resp, bool isCollect)
    {
        collectResponse = resp;
        this.MapID = resp.MapID;
        showBannerFlag();
        if (isCollect)
        {
            InitCollectShow();
        }
        else
        {
            showCollectFlag();
        }
    }

    public WorldCollectResponse CollectResponse
    {
        // Unlike UpdateCollectResponse, this setter always shows the gains and clears them.
        set
        {
            collectResponse = value;
            showBannerFlag();
            InitCollectShow();
        }
    }

    void OnDestroy()
    {
        GuideManager.instance.unregistHandle(this);
    }

    /// <summary>
    /// 通过国家，返回比较级图的索引
    /// </summary>
    private int GetFlagModel(int bannerIcon)
    {
        // Maps five banner icon ids onto five consecutive flag prefab ids; any other icon falls
        // back to the first flag prefab.
        switch (bannerIcon)
        {
            case 10686:
                return 41408;
            case 10687:
                return 41409;
            case 10688:
                return 41410;
            case 10689:
                return 41411;
            case 10690:
                return 41412;
        }
        return 41408;
    }

    void showBannerFlag()
    {
        // A flag shows only when the user id is set and non-zero and the UI is visible. The first
        // time, the flag prefab is instantiated under transformFlag, reset to the parent's origin,
        // and the tile is repainted with state 0 (the current-stage overlay and pulse).
        if (this.collectResponse != null && collectResponse.__isset.user_id && collectResponse.User_id != 0 && isShowUI)
        {
            if (bannerFlag == null)
            {
                int model = GetFlagModel(this.collectResponse.Banner_icon);
                GameObject go = (GameObject)Object.Instantiate(PrefabComponentManager.instance.GetPrefabComponent(model));
                go.transform.parent = transformFlag;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                bannerFlag = go.GetComponent<FlagItem2>();
                bannerFlag.Response = collectResponse;
                isCaptured = true;
                this.MapID = collectResponse.MapID;
                this.SetTerrainColor(0);
            }
            else
            {
                // A flag that already exists is only reactivated, and the tile is not repainted.
                Utils.SetActive(bannerFlag.gameObject, true);
                isCaptured = true;
            }
        }
        else if (collectResponse.__isset.user_id && collectResponse.User_id == 0)
        {
            if (bannerFlag)
            {
                bannerFlag.DesotrySelf();
            }
            isCaptured = false;
        }
    }

    public void showCollectFlag()
    {
        // Does nothing while the UI is hidden or no response has arrived.
        if (collectResponse != null && isShowUI)
        {
            // Picks ResourceType from the response's counts in a fixed priority before the icon is
            // chosen.
            translateResource();
            if (uiItem)
            {
                uiItem.isCapture = isCaptured;
            }
            if (ResourceType > 0)//有产出
            {
                if (uiItem)
                {
                    // ResourceType minus one indexes the icon table, so type 1 uses entry 0; the
                    // icon is enlarged by vS_max unless Output_type is 0.
                    uiItem.setResourceType(Param.SOURCE_ICON[ResourceType-1], collectResponse.Output_type == 0 ? Vector3.one : vS_max);
                }
            }
            else
            {
                if (uiItem)
                {
                    // With no resource, the icon is cleared and its last argument is false.
                    uiItem.setResourceType(string.Empty, Vector3.one, false);
                }
            }
        }
    }

    /// <summary>
    /// Reflects the last translateResource run; after InitCollectShow it stays false until a new
    /// response with counts is translated.
    /// </summary>
    public bool isGotResource()
    {
        if (collectResponse != null && ResourceType > 0)
            return true;
        return false;
    }

    void hideBannerFlag()
    {
        if (bannerFlag != null)
        {
            Utils.SetActive(bannerFlag.gameObject, false);
        }
    }

    /// <summary>
    /// Shows the UI, re-enables the city building and drops any pulse component before painting.
    /// State 0 adds an overlay material named after the base material plus "_1" and a HelpControl
    /// that calls ChangeColor each time it runs. State 1 restores white and keeps a red overlay
    /// only while the tile is captured. State 2 drops any overlay and greys the tile. Other values
    /// leave the materials as they are.
    /// </summary>
    public void SetTerrainColor(byte state)
    {
        base.showUI();
        isFighting = false;
        if (parentBuilding != null)
        {
            Utils.SetActive(parentBuilding, true);
        }
        // Unity's Destroy is deferred to the end of the frame, so in state 0 the old HelpControl
        // and the newly added one exist together until then.
        Destroy(gameObject.GetComponent<HelpControl>());
        switch (state)
        {
            case 0:
                {	//这是当前关卡
                    // The overlay is added only when one material is present, so repeated calls do
                    // not stack extra overlays.
                    if (renderer.materials.Length == 1)
                    {
                        string materialName = renderer.material.name;
                        // Instanced material names end in " (Instance)", which is stripped to find
                        // the resource name; for example "X (Instance)" loads "X_1".
                        materialName = materialName.Replace(" (Instance)", string.Empty);
                        Material[] va = new Material[2];
                        va[0] = renderer.material;
                        va[1] = Resources.Load("world/worldmap/Materials/" + materialName + "_1") as Material;
                        renderer.materials = va;
                    }
                    this.gameObject.AddComponent<HelpControl>().myHelp = this.ChangeColor;
                    isFighting = true;
                }
                break;
            case 1:
                {	//这是已通过关卡
                    renderer.materials[0].color = MyTool.GetColor(255, 255, 255, 255);
                    if (isCaptured)
                    {
                        if (renderer.materials.Length < 2)
                        {
                            string materialName = renderer.material.name;
                            materialName = materialName.Replace(" (Instance)", string.Empty);
                            Material[] va = new Material[2];
                            va[0] = renderer.material;
                            va[1] = Resources.Load("world/worldmap/Materials/" + materialName + "_1") as Material;
                            renderer.materials = va;
                        }
                        // Alpha 196 of 255 makes the red overlay partly transparent.
                        renderer.materials[1].color = MyTool.GetColor(255, 0, 0, 196);
                    }
                    else
                    {
                        if (renderer.materials.Length > 1)
                        {
                            Material mm = renderer.material;
                            // Replacing the array with a single slot and then setting material
                            // keeps only the base material.
                            renderer.materials = new Material[1];
                            renderer.material = mm;
                        }
                    }
                }
                break;
            case 2:
                {	//这是未解锁的关卡
                    if (renderer.materials.Length > 1)
                    {
                        Material[] va = new Material[1];
                        va[0] = renderer.material;
                        renderer.materials = va;
                    }
                    // 129 of 255 on each colour channel greys the tile to about half brightness.
                    renderer.materials[0].color = MyTool.GetColor(129, 129, 129, 255);
                }
                break;

            default:
                break;
        }
    }

    public void SetTerrainColor(string name, byte state)
    {
        // Same painting rules as the single-argument overload, but it first replaces all materials
        // with the named one and never changes isFighting, so SetCountryColor's check keeps its
        // earlier value.
        Material[] va = new Material[1];
        va[0] = Resources.Load("world/worldmap/Materials/" + name) as Material;
        renderer.materials = va;
        base.showUI();
        if (parentBuilding != null)
        {
            Utils.SetActive(parentBuilding, true);
        }
        Destroy(gameObject.GetComponent<HelpControl>());
        switch (state)
        {
            case 0:
                {	//这是当前关卡
                    if (renderer.materials.Length == 1)
                    {
                        string materialName = renderer.material.name;
                        materialName = materialName.Replace(" (Instance)", string.Empty);
                        Material[] mv = new Material[2];
                        mv[0] = renderer.material;
                        mv[1] = Resources.Load("world/worldmap/Materials/" + materialName + "_1") as Material;
                        renderer.materials = mv;
                    }
                    this.gameObject.AddComponent<HelpControl>().myHelp = this.ChangeColor;
                }
                break;
            case 1:
                {	//这是已通过关卡
                    renderer.materials[0].color = MyTool.GetColor(255, 255, 255, 255);
                    if (isCaptured)
                    {
                        if (renderer.materials.Length < 2)
                        {
                            string materialName = renderer.material.name;
                            materialName = materialName.Replace(" (Instance)", string.Empty);
                            Material[] mv = new Material[2];
                            mv[0] = renderer.material;
                            mv[1] = Resources.Load("world/worldmap/Materials/" + materialName + "_1") as Material;
                            renderer.materials = mv;
                        }
                        renderer.materials[1].color = MyTool.GetColor(255, 0, 0, 196);
                    }
                    else
                    {
                        if (renderer.materials.Length > 1)
                        {
                            Material mm = renderer.material;
                            renderer.materials = new Material[1];
                            renderer.material = mm;
                        }
                    }
                }
                break;
            case 2:
                {	//这是未解锁的关卡
                    if (renderer.materials.Length > 1)
                    {
                        Material[] mv = new Material[1];
                        mv[0] = renderer.material;
                        renderer.materials = mv;
                    }
                    renderer.materials[0].color = MyTool.GetColor(129, 129, 129, 255);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Pulse factor for ChangeColor: it falls by elapsed seconds from 1 and wraps back to 1 below
    /// 0.3, so one cycle lasts about 0.7 seconds.
    /// </summary>
    float colorX = 1f;
    void ChangeColor()
    {
        colorX -= Time.deltaTime;
        if (colorX < 0.3)
        {
            colorX = 1f;
        }
        if (renderer.materials.Length > 1)
        {
            // The overlay's alpha follows colorX; for example 0.5 gives about 127 of 255. Without
            // an overlay nothing changes.
            renderer.materials[1].color = MyTool.GetColor(255, 48, 0, 255 * colorX);
        }
    }

    public override void showUI()
    {
        // showUI logs through Log while hideUI uses Error.
        Logger.Log("ConquerMapItem::::::showUI / " + index + " / " + mapName + " / " + Utils.getCurrentTime());
        base.showUI();
        // Refreshes the resource icon first, so it matches the latest collect response.
        this.showCollectFlag();
        if (uiItem != null)
        {
            uiItem.FunctionId = (int)Def.P_ID.UI_WORLD_MAP_CITY_01 + index;
            // A UI item whose name contains "StageName Off" turns the tile's collider off, so the
            // tile stops receiving collider hits; any other name turns it back on.
            if (uiItem.gameObject.name.Contains("StageName Off"))
            {
                if (collider)
                {
                    collider.enabled = false;
                }
            }
            else
            {
                if (collider)
                {
                    collider.enabled = true;
                }
            }
        }
    }

    public void handleNotify()
    {
        if (uiItem != null)
        {
            uiItem._Notify.CallbackNotify();
        }
    }

    public override void resetPrefabId(int prefabId)
    {
        // Repeats showUI's icon and collider rules after the base class swaps the prefab.
        base.resetPrefabId(prefabId);
        this.showCollectFlag();
        if (uiItem != null)
        {
            uiItem.FunctionId = (int)Def.P_ID.UI_WORLD_MAP_CITY_01 + index;
            if (uiItem.gameObject.name.Contains("StageName Off"))
            {
                if (collider)
                {
                    collider.enabled = false;
                }
            }
            else
            {
                if (collider)
                {
                    collider.enabled = true;
                }
            }
        }
        // Maps the three stage prefab ids to terrain states 1, 0 and 2; other ids leave the
        // colours untouched.
        switch (prefabId)
        {
            case (int)Def.P_ID.STAGE_UNLOCK:
                {
                    SetTerrainColor(1);
                }
                break;
            case (int)Def.P_ID.STAGE_NEW:
                {
                    SetTerrainColor(0);
                }
                break;
            case (int)Def.P_ID.STAGE_LOCK:
                {
                    SetTerrainColor(2);
                }
                break;
        }
    }

    public override void hideUI()
    {
        Logger.Error("ConquerMapItem::::::hideUI / " + index + " / " + mapName + " / " + Utils.getCurrentTime());
        base.hideUI();
        // The flag is only deactivated, so showBannerFlag can reactivate it later without
        // instantiating it again.
        hideBannerFlag();
    }

    public override bool isWorld()
    {
        return false;
    }

    public override void setState(ProvinceState state, bool tween)
    {

        // The state is stored before resetPrefabId runs, so handleGuide sees the new value.
        mState = state;
        switch (mState)
        {
            case ProvinceState.UnLock:
                resetPrefabId((int)Def.P_ID.STAGE_UNLOCK);
                // Only tile 0 may gain the main city here, and only after the guide has passed the
                // first-city step; a later guide callback covers the case where this state comes
                // first.
                if (index == 0)
                {
                    if (GameCache.lastestGuideId >= GeneralManager.instance.SixSecGeneralList.guideIdGetFirstCity && parentBuilding == null)
                    {
                        createBuilding();
                    }
                }
                break;
            case ProvinceState.Current:
                resetPrefabId((int)Def.P_ID.STAGE_NEW);
                break;
            case ProvinceState.Lock:
                resetPrefabId((int)Def.P_ID.STAGE_LOCK);
                break;
        }

    }

    public void setFocuseItem(bool isFocus)
    {
        Utils.SetActive(treeRoot.gameObject, isFocus);
    }

    public void resetFocuseItem()
    {

    }

    public void Release()
    {
        // Null entries are skipped, so a partly filled points array can still be released.
        for (int i = 0, imax = points.Length; i < imax; i++)
        {
            if (points[i] != null)
                points[i].Release();
        }
        if (awardBox != null)
        {
            // The box's grandparent object is deactivated before the deferred Destroy, so it
            // disappears this frame.
            Utils.SetActive(awardBox.transform.parent.parent.gameObject, false);
            Destroy(awardBox.transform.parent.parent.gameObject);
            awardBox = null;
        }
        if (parentBuilding != null)
        {
            Utils.SetActive(parentBuilding, false);
            Destroy(parentBuilding);
            parentBuilding = null;
        }
    }

    public void setDungeonModelItem(DungeonModelResponse model, int index)
    {
        // Indexes inside points go to that point; an index past the end matters only for award
        // dungeons, which get a box. For example, with 4 points, index 4 of type AWARD_DUNGEON
        // adds a box, and any other type is dropped.
        if (index < points.Length)
        {
            points[index].Response = model;
        }
        else if (model.DungeonType == (int)Def.DungeonType.AWARD_DUNGEON)
        {
            addAwardBox(model);
        }
    }

    void addAwardBox(DungeonModelResponse model)
    {
        // The box prefab is placed at transformBox's origin, and its BoxItem2 may sit on a child
        // object.
        GameObject box = (GameObject)Object.Instantiate(PrefabComponentManager.instance.GetPrefabComponent((int)Def.P_ID.WORD_BOX));
        box.transform.parent = transformBox;
        box.transform.localPosition = Vector3.zero;
        box.transform.localRotation = Quaternion.identity;
        box.transform.localScale = Vector3.one;
        awardBox = box.GetComponentInChildren<BoxItem2>();
        awardBox.Response = model;
    }

    public void handleGuide(int guideId)
    {

        // Builds the main city once, after the first-city guide step, and only on a passed
        // (UnLock) province.
        if (guideId >= GeneralManager.instance.SixSecGeneralList.guideIdGetFirstCity) //引导到创建主城备用武将后创建
            if (mState == ProvinceState.UnLock)//通过当前关卡
                if (parentBuilding == null)//没有主城图片
                    createBuilding();
    }

    /// <summary>
    /// Icon scale for resources whose Output_type is not 0.
    /// </summary>
    Vector3 vS_max = new Vector3(1.5f, 1.5f, 1f);

    /// <summary>
    /// Renames the tile and its label to the main city name, hides the resource icon and makes the
    /// label background fully transparent. It then places the dungeon building prefab at
    /// points[0]'s origin and links the building to that point.
    /// </summary>
    void createBuilding()
    {
        mapName = "主城";
        if (uiItem != null)
        {
            uiItem.MapName = "主城";
            uiItem.setResourceType(string.Empty, Vector3.one, false);
            uiItem.FunctionId = (int)Def.P_ID.UI_WORLD_MAP_CITY_01 + index;
            uiItem.spriteBackground.color = new Color(0, 0, 0, 0);
        }
        parentBuilding = (GameObject)Object.Instantiate(PrefabComponentManager.instance.GetPrefabComponent((int)Def.P_ID.WORLD_DUNGEON));
        parentBuilding.transform.parent = points[0].transform;
        parentBuilding.transform.localPosition = Vector3.zero;
        parentBuilding.transform.localRotation = Quaternion.identity;
        parentBuilding.transform.localScale = Vector3.one;
        DungeonItem2 item = parentBuilding.GetComponent<DungeonItem2>();
        item.point = points[0];
    }

    void translateResource()
    {
        // Logs the response, index, name and time before reading the counts.
        Logger.Log("translateResource====" + collectResponse + " / " + index + " / " + mapName + " / " + Utils.getCurrentTime());
        // Checks the counts in a fixed priority and keeps only the first positive one; for
        // example, food 20 and money 5 gives MONEY with value 5. When every count is zero,
        // ResourceType stays 0 and resourceValue keeps its old value.
        ResourceType = 0;
        if (collectResponse.Money > 0)
        {
            ResourceType = (byte)Def.PLUNDER_TYPE.MONEY;
            resourceValue = collectResponse.Money;
            return;
        }

        if (collectResponse.Food > 0)
        {
            ResourceType = (byte)Def.PLUNDER_TYPE.FOOD;
            resourceValue = collectResponse.Food;
            return;
        }

        if (collectResponse.Forces > 0)
        {
            ResourceType = (byte)Def.PLUNDER_TYPE.FORCE;
            resourceValue = collectResponse.Forces;
            return;
        }

        if (collectResponse.Exploit > 0)
        {
            ResourceType = (byte)Def.PLUNDER_TYPE.EXPLOIT;
            resourceValue = collectResponse.Exploit;
            return;
        }

        if (collectResponse.Technique > 0)
        {
            ResourceType = (byte)Def.PLUNDER_TYPE.TECHNIQUE;
            resourceValue = collectResponse.Technique;
            return;
        }

        if (collectResponse.Prestige > 0)
        {
            ResourceType = (byte)Def.PLUNDER_TYPE.PRESTIGE;
            resourceValue = collectResponse.Prestige;
            return;
        }
        if (collectResponse.General_soul > 0)
        {
            ResourceType = (byte)Def.PLUNDER_TYPE.SOUL;
            resourceValue = collectResponse.General_soul;
            return;
        }
    }

    /// <summary>
    /// Lists the gains, shows only the first as a tip, then zeroes all counts so they are not shown
    /// twice.
    /// </summary>
    void InitCollectShow()
    {
        // Tips are listed in a different order from translateResource: food comes before money
        // here.
        awardContents.Clear();
        if (collectResponse.Food > 0)
        {
            awardContents.Add("粮食+" + collectResponse.Food);
        }
        if (collectResponse.Money > 0)
        {
            awardContents.Add("铜钱+" + collectResponse.Money);
        }
        if (collectResponse.Forces > 0)
        {
            awardContents.Add("兵力+" + collectResponse.Forces);
        }
        if (collectResponse.Exploit > 0)
        {
            awardContents.Add("军功+" + collectResponse.Exploit);
        }
        if (collectResponse.Technique > 0)
        {
            awardContents.Add("知识点+" + collectResponse.Technique);
        }
        if (collectResponse.Prestige > 0)
        {
            awardContents.Add("声望+" + collectResponse.Prestige);
        }
        if (collectResponse.General_soul > 0)
        {
            awardContents.Add("将魂+" + collectResponse.General_soul);
        }
        addAward();
        if (uiItem)
        {
            uiItem.isCapture = isCaptured;
            // The icon is cleared at once, since the counts are zeroed just below.
            uiItem.setResourceType(string.Empty, Vector3.one, false);
        }
        ResourceType = 0;
        collectResponse.Food = 0;
        collectResponse.Money = 0;
        collectResponse.Forces = 0;
        collectResponse.Exploit = 0;
        collectResponse.Technique = 0;
        collectResponse.Prestige = 0;
        collectResponse.General_soul = 0;
    }

    void addAward()
    {
        // Only the first entry becomes a tip, and a hidden UI item shows none.
        if (awardContents.Count > 0 && uiItem)
        {
            string s = awardContents[0];
            awardContents.RemoveAt(0);
            uiItem.addAwardTip(s);
        }
        // Restarts the award cooldown at 180 on every call, even when no tip was shown.
        CDTimeManager.instance.UpdateCDTime((byte)Def.CD_Type.AWARD_TIMER, 180);
    }

    // 国家相关添加
    public void SetCountryColor(int country)
    {
        // Country mode hides the stage UI and swaps in the "_2" material (kept when it is already
        // in), unless the tile is being fought over.
        base.hideUI();
        if (parentBuilding != null)
        {
            Utils.SetActive(parentBuilding, false);
        }
        if (!isFighting)
        {
            if (gameObject.GetComponent<HelpControl>() != null)
            {
                // The component is disabled as well as destroyed, because Destroy only takes
                // effect at the end of the frame.
                gameObject.GetComponent<HelpControl>().enabled = false;
                Destroy(gameObject.GetComponent<HelpControl>());
            }
            {
                string materialName = renderer.material.name;
                materialName = materialName.Replace(" (Instance)", string.Empty);
                Material[] va = new Material[1];
                va[0] = Resources.Load("world/worldmap/Materials/" + (materialName.EndsWith("_2") ? materialName : materialName + "_2")) as Material;
                renderer.materials = va;
            }
        }
        // Countries 1, 2 and 3 get fixed tints on the first material; any other value keeps the
        // material's current colour.
        curCountry = country;
        if (country == 1)
        {
            renderer.materials[0].color = new Color(0f, 0.8f, 1f);
        }
        if (country == 2)
        {
            renderer.materials[0].color = new Color(0.48f, 1f, 0f);
        }
        if (country == 3)
        {
            renderer.materials[0].color = MyTool.GetColor(255, 57, 31, 255);
        }
    }
}
