// The game's shared ids and types.
public static class Def {
    public enum P_ID { UI_WORLD_MAP_CITY_01 = 30001, STAGE_UNLOCK = 41401, STAGE_NEW = 41402, STAGE_LOCK = 41403, WORD_BOX = 41404, WORLD_DUNGEON = 41405 }
    public enum DungeonType { AWARD_DUNGEON = 3 }
    /// <summary>
    /// Members after MONEY count up from it, so FOOD is 2 and SOUL is 7.
    /// </summary>
    public enum PLUNDER_TYPE { MONEY = 1, FOOD, FORCE, EXPLOIT, TECHNIQUE, PRESTIGE, SOUL }
    public enum CD_Type { AWARD_TIMER = 1 }
}
