namespace com.think.game.map {
    // Stage state of a province.
    public enum ProvinceState { UnLock, Current, Lock }
}
