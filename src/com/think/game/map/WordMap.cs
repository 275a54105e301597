/*
 * A shared list of strongholds; GetStrongholdItem returns the first one with the given MapId, or
 * null when none matches.
 */
using System.Collections.Generic;
using com.think.game.manager.model;

namespace com.think.game.map {
    // The world map's strongholds.
    public class WordMap {
        public static WordMap instance = new WordMap();
        public List<StrongholdItem> strongholds = new List<StrongholdItem>();

        public StrongholdItem GetStrongholdItem(int mapId) {
            return strongholds.Find(s => s.MapId == mapId);
        }
    }
}
