using UnityEngine;

// The conquer map with its map items.
public class ConquerView2 : MonoBehaviour {
    public static ConquerView2 instance;
    public ConquerMapItem2[] items;

    private void Awake() {
        instance = this;
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }
}
