namespace com.think.messages {
    // The quest list's used and allowed refreshes, from the server.
    public class QuestListResponse {
        private int _times;
        private int _maxTimes;

        public int Times { get { return _times; } set { _times = value; } }
        public int MaxTimes { get { return _maxTimes; } set { _maxTimes = value; } }
    }
}
