/*
 * Only nests DataMapConquerItem: a map's name and index with its list of points.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.think.game.map {
    // Holds the map data types.
    public class MapDataManager {
        public class DataMapConquerItem {
            public string mapName;
            public int mapIndex;
            public List<Vector3> point = new List<Vector3>();
        }
    }
}
