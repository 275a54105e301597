/*
 * Keeps one seconds count per cooldown type byte; UpdateCDTime adds or overwrites it, so the last
 * call wins.
 */
using System.Collections.Generic;

namespace com.think.data.cache.cd {
    // Seconds left per cooldown type.
    public class CDTimeManager {
        public static CDTimeManager instance = new CDTimeManager();
        public Dictionary<byte, int> cdTimes = new Dictionary<byte, int>();

        public void UpdateCDTime(byte type, int seconds) {
            cdTimes[type] = seconds;
        }
    }
}
