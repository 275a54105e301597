namespace com.think.manager.guide {
    // A function the guide can point at.
    public interface GuideNotify {
        int FunctionId { get; set; }
    }
}
