/*
 * Loads a prefab from Resources at "prefab/<id>", so id 41401 reads "prefab/41401"; the result is
 * null when the asset is missing or is not a GameObject.
 */
using UnityEngine;

namespace com.think.data.prefab {
    // Prefabs by id, from Resources.
    public class PrefabComponentManager {
        public static PrefabComponentManager instance = new PrefabComponentManager();

        public GameObject GetPrefabComponent(int id) {
            return Resources.Load("prefab/" + id) as GameObject;
        }
    }
}
