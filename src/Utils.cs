/*
 * Helpers for showing objects, random ints, the clock and instantiating prefabs under a parent;
 * getInst relies on SetActive to switch on the whole new copy.
 */
using System;
using UnityEngine;

// Small shared helpers of the game.
public static class Utils {
    public static void SetActive(GameObject go, bool state) {
        go.SetActive(state);
        // Only activation walks the children; deactivating the root hides them without touching
        // their own flags.
        if (!state) return;
        for (int i = 0; i < go.transform.childCount; i++) {
            SetActive(go.transform.GetChild(i).gameObject, true);
        }
    }

    public static int GetRand(int min, int max) {
        // The int overload excludes max: GetRand(1, 4) gives 1, 2 or 3.
        return UnityEngine.Random.Range(min, max);
    }

    public static long getCurrentTime() {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static GameObject getInst(GameObject parent, GameObject prefab) {
        return getInst(parent, prefab, null);
    }

    public static GameObject getInst(GameObject parent, GameObject prefab, Transform like) {
        Transform place = like != null ? like : prefab.transform;
        Vector3 position = place.localPosition;
        Quaternion rotation = place.localRotation;
        Vector3 scale = place.localScale;
        // The transform values are read before Instantiate and set after parenting, so they end up
        // local to parent.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        go.transform.localRotation = rotation;
        go.transform.localScale = scale;
        SetActive(go, true);
        return go;
    }

    public static Texture LoadTextureAsResource(string path) {
        return Resources.Load(path) as Texture;
    }

    public static void ChangeGeneralSpriteIcon(UISprite sprite, string icon) {
        sprite.spriteName = icon;
    }
}
