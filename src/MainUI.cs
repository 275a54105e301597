/*
 * Rewrites the gold label every frame from PlayerManager's gold property, and keeps a static
 * handle to the live bar.
 */
using System;
using com.think.data.cache.player;
using UnityEngine;

// The main screen's top bar; shows the player's gold.
public class MainUI : MonoBehaviour {
    public static MainUI instance;
    public UILabel labelGold;

    private void Awake() {
        instance = this;
    }

    private void Update() {
        labelGold.text = Convert.ToString(PlayerManager.instance.GetProperty(Property.gold));
    }

    private void OnDestroy() {
        // Another bar's Awake may have already replaced the handle, so it is cleared only if it
        // still points here.
        if (instance == this) instance = null;
    }
}
