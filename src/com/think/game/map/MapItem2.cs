using UnityEngine;
using com.think.data.prefab;

namespace com.think.game.map {
    // Base of a map tile: its UI item is made from prefabId when first shown.
    public abstract class MapItem2 : MonoBehaviour {
        public string mapName;
        public int index;
        public MapUIItem2 uiItem;
        public bool isShowUI;
        public int prefabId;

        public virtual void showUI() {
            makeUI(true);
        }

        public virtual void hideUI() {
            if (uiItem != null) {
                Utils.SetActive(uiItem.gameObject, false);
            }
            isShowUI = false;
        }

        public virtual void resetPrefabId(int id) {
            prefabId = id;
            if (uiItem != null) {
                Destroy(uiItem.gameObject);
                uiItem = null;
            }
            // Not the virtual showUI: overrides do their own work after this returns.
            makeUI(isShowUI);
        }

        public abstract bool isWorld();

        public abstract void setState(ProvinceState state, bool tween);

        void makeUI(bool show) {
            if (uiItem == null && prefabId != 0) {
                uiItem = Utils.getInst(gameObject, PrefabComponentManager.instance.GetPrefabComponent(prefabId)).GetComponent<MapUIItem2>();
            }
            if (uiItem != null) {
                Utils.SetActive(uiItem.gameObject, show);
            }
            isShowUI = show;
        }
    }
}
