// The game's fixed parameters.
public static class Param {
    /// <summary>
    /// Seven icon names, listed in the same order as Def.PLUNDER_TYPE's members MONEY to SOUL.
    /// </summary>
    public static string[] SOURCE_ICON = { "icon_money", "icon_food", "icon_force", "icon_exploit", "icon_technique", "icon_prestige", "icon_soul" };
    public const int CONQUER_CITY_GENERAL = 41420, CONQUER_CITY_ADVISER = 41421;
    public static string[] countyIntroduceName = { "幽州", "冀州", "青州", "徐州", "兖州", "豫州" };
}
