using System.Collections.Generic;

namespace com.think.game.manager.model {
    // A stronghold on the world map: boss, cities and rewards.
    public class StrongholdItem {
        public int MapId;
        public string StrongholdName;
        public string BossName;
        public string BossIcon;
        public List<CityItem> Citys = new List<CityItem>();
        public List<ResourcesItem> ResourcesItems = new List<ResourcesItem>();
    }
}
