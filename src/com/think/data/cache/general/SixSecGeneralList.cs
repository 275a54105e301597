using System.Collections.Generic;

namespace com.think.data.cache.general {
    // The starting heroes to choose from.
    public class SixSecGeneralList {
        public List<SSGeneralItem> generals = new List<SSGeneralItem>();
        public int guideIdGetFirstCity;
    }
}
