namespace com.think.data.cache.player {
    // The player's properties kept by PlayerManager.
    public enum Property { gold, map_id }
}
