/*
 * A single shared instance holding the starting-hero list as one SixSecGeneralList.
 */
namespace com.think.data.cache.general {
    // The cached generals.
    public class GeneralManager {
        public static GeneralManager instance = new GeneralManager();
        public SixSecGeneralList SixSecGeneralList = new SixSecGeneralList();
    }
}
