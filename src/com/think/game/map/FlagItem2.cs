using UnityEngine;
using com.think.messages;

namespace com.think.game.map {
    // The owner's banner on a captured province.
    public class FlagItem2 : MonoBehaviour {
        public WorldCollectResponse Response { get; set; }

        public void DesotrySelf() {
            Destroy(gameObject);
        }
    }
}
