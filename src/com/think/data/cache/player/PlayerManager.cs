/*
 * Stores player properties as boxed objects keyed by Property. GetProperty gives null for a
 * property that was never set, so callers must check before casting; SetProperty overwrites.
 */
using System.Collections.Generic;

namespace com.think.data.cache.player {
    // The player's cached properties.
    public class PlayerManager {
        public static PlayerManager instance = new PlayerManager();
        public Dictionary<Property, object> properties = new Dictionary<Property, object>();
        public int WorldCurrentMapId;

        public object GetProperty(Property p) {
            object value;
            properties.TryGetValue(p, out value);
            return value;
        }

        public void SetProperty(Property p, object value) {
            properties[p] = value;
        }
    }
}
