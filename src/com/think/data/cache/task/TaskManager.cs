/*
 * Holds a single constant, TASK_Daily, which is 3.
 */
namespace com.think.data.cache.task {
    // Quest constants.
    public class TaskManager {
        public const int TASK_Daily = 3;
    }
}
