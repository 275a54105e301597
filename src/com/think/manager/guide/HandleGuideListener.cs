namespace com.think.manager.guide {
    // Told when a guide step is done.
    public interface HandleGuideListener {
        void handleGuide(int guideId);
    }
}
