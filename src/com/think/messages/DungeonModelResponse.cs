/*
 * Holds three ints, each passed unchanged through a public property to its private field, so all
 * of them read zero until set.
 */
namespace com.think.messages {
    // A dungeon (stage) of a map, from the server.
    public class DungeonModelResponse {
        private int _dungeonId;
        private int _dungeonMapID;
        private int _dungeonType;

        public int DungeonId { get { return _dungeonId; } set { _dungeonId = value; } }
        public int DungeonMapID { get { return _dungeonMapID; } set { _dungeonMapID = value; } }
        public int DungeonType { get { return _dungeonType; } set { _dungeonType = value; } }
    }
}
