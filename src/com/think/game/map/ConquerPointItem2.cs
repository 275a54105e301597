using UnityEngine;
using com.think.messages;

namespace com.think.game.map {
    // A stage point on a province, placed by its map data.
    public class ConquerPointItem2 : MonoBehaviour {
        public Vector3 Data {
            set { transform.localPosition = value; }
        }

        public DungeonModelResponse Response { get; set; }

        public void Release() {
            Response = null;
        }
    }
}
