/*
 * Opens screens by instantiating prefabs that PrefabComponentManager loads by id, and closes them
 * again. loadScene records each opened id in sceneIds and, when the prefab carries a SceneViewer,
 * that viewer in scenes. RemoveScene destroys the viewer's object and drops both entries unless
 * the id is in lockedIds, then opens defaultSceneId if no id is left open. Highlight objects are
 * kept by id, apart from the screens.
 */
using System.Collections.Generic;
using com.think.data.prefab;
using UnityEngine;

// Opens and closes the screens by prefab id and keeps the guide highlights.
public class SceneManager {
    public static SceneManager Instance = new SceneManager();

    public int defaultSceneId;
    public Dictionary<int, SceneViewer> scenes = new Dictionary<int, SceneViewer>();
    public List<int> sceneIds = new List<int>();
    public List<int> lockedIds = new List<int>();
    public Dictionary<int, GameObject> highLights = new Dictionary<int, GameObject>();

    /// <summary>
    /// Returns null when no prefab exists for the id; reloading an id replaces its scenes entry.
    /// </summary>
    public T loadScene<T>(int id) where T : Component {
        GameObject prefab = PrefabComponentManager.instance.GetPrefabComponent(id);
        if (prefab == null) return null;
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.SetActive(true);
        SceneViewer viewer = go.GetComponent<SceneViewer>();
        if (viewer != null) {
            viewer.sceneId = id;
            scenes[id] = viewer;
        }
        if (!sceneIds.Contains(id)) sceneIds.Add(id);
        return go.GetComponent<T>();
    }

    public void AddLockScene(int id) {
        if (!lockedIds.Contains(id)) lockedIds.Add(id);
    }

    public void RemoveSceneId(int id) {
        sceneIds.Remove(id);
    }

    public void RemoveScene(int id) {
        // A locked id returns here, so it also skips the default-screen check below.
        if (lockedIds.Contains(id)) return;
        if (scenes.ContainsKey(id)) {
            Object.Destroy(scenes[id].gameObject);
            scenes.Remove(id);
            sceneIds.Remove(id);
        }
        if (sceneIds.Count == 0) loadScene<SceneViewer>(defaultSceneId);
    }

    public void GetTaskGuide(string target) {
        // The number before the first '#' picks the screen: "1203#x" opens 1203, "0#x" opens
        // nothing, and a non-numeric prefix throws.
        int id = int.Parse(target.Split('#')[0]);
        if (id != 0) loadScene<SceneViewer>(id);
    }

    public void createHighLight(int id, Transform target, float width, float height, float offsetX, float offsetY) {
        GameObject go = new GameObject("HighLight");
        go.transform.parent = target;
        go.transform.localPosition = new Vector3(offsetX, offsetY, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        highLights[id] = go;
    }

    public void closeHightLight(int id) {
        GameObject go;
        if (highLights.TryGetValue(id, out go)) {
            Object.Destroy(go);
            highLights.Remove(id);
        }
    }
}
