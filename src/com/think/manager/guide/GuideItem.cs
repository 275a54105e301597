namespace com.think.manager.guide {
    // One step of the tutorial guide.
    public class GuideItem {
        public int Id;
        public int OperationId;
        public int Icon;
        public string Message;
        public string Uid;
    }
}
