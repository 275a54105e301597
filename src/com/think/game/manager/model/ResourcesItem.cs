namespace com.think.game.manager.model {
    // A reward of a stronghold, as the server's strings.
    public class ResourcesItem {
        public string ResourcesName;
        public string ResourcesNum;
        public string ResourcesIcon;
    }
}
