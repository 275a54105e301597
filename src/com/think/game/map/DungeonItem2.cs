using UnityEngine;

namespace com.think.game.map {
    // The main-city building standing on a stage point.
    public class DungeonItem2 : MonoBehaviour {
        public ConquerPointItem2 point;
    }
}
