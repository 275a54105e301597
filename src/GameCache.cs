// Values kept between screens.
public static class GameCache {
    public static int lastestGuideId;
    public static int cachedGold;
}
