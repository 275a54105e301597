/*
 * A shared registry of guide listeners and notify targets; the regist methods keep each list free
 * of duplicates. handleGuide records the step id in GameCache.lastestGuideId and then tells every
 * handle, and findNotify looks up a target by function id.
 */
using System.Collections.Generic;

namespace com.think.manager.guide {
    // Moves the guide on and keeps its listeners and notifies.
    public class GuideManager {
        public static GuideManager instance = new GuideManager();
        public List<HandleGuideListener> handles = new List<HandleGuideListener>();
        public List<GuideNotify> notifies = new List<GuideNotify>();

        public void registHandle(HandleGuideListener handle) {
            if (!handles.Contains(handle)) {
                handles.Add(handle);
            }
        }

        public void unregistHandle(HandleGuideListener handle) {
            handles.Remove(handle);
        }

        public void registNotify(GuideNotify notify) {
            if (!notifies.Contains(notify)) {
                notifies.Add(notify);
            }
        }

        public void unregistNotify(GuideNotify notify) {
            notifies.Remove(notify);
        }

        public void handleGuide(GuideItem item) {
            GameCache.lastestGuideId = item.Id;
            // Loops over a copy, so a handle may unregister itself during its call without
            // breaking the loop.
            foreach (HandleGuideListener handle in new List<HandleGuideListener>(handles)) {
                handle.handleGuide(item.Id);
            }
        }

        public GuideNotify findNotify(int operationId) {
            // Returns the first match, or null.
            return notifies.Find(n => n.FunctionId == operationId);
        }
    }
}
