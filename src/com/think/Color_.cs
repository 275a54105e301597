/*
 * Picks a colour per trait: 2 is green, 3 blue, 4 purple and 5 orange; 1 and any other value give
 * white.
 */
using UnityEngine;

namespace com.think {
    // Colours of the item and quest traits 1-5.
    public static class Color_ {
        public static Color GetTraitColor(int trait) {
            switch (trait) {
                case 2: return new Color(0f, 1f, 0f);
                case 3: return new Color(0f, 0.5f, 1f);
                case 4: return new Color(0.7f, 0.2f, 1f);
                case 5: return new Color(1f, 0.5f, 0f);
                default: return new Color(1f, 1f, 1f);
            }
        }
    }
}
