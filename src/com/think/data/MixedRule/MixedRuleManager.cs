/*
 * Holds rule texts keyed by id; GetContentById indexes the dictionary directly, so an unknown id
 * throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace com.think.data.MixedRule {
    // Texts of the mixed rules by id.
    public class MixedRuleManager {
        public static MixedRuleManager instance = new MixedRuleManager();
        public Dictionary<int, string> contents = new Dictionary<int, string>();

        public string GetContentById(int id) {
            return contents[id];
        }
    }
}
