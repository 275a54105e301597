namespace com.think.game.manager.model {
    // A city of a stronghold.
    public class CityItem {
        public string CityName;
        public string CityDetail;
        public string GeneralAdviser;
    }
}
