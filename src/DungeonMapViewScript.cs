using com.think.messages;

// The dungeon map screen; asks the server for the map it shows.
public class DungeonMapViewScript : SceneViewer {
    public static DungeonMapViewScript instance;
    private int mapId;

    protected override void _OnAwake() {
        instance = this;
    }

    protected override void _OnDestroy() {
        if (instance == this) instance = null;
    }

    public int MapId {
        set { mapId = value; RequestFactory.sendDungeonRequest(0, mapId, 0, 0, false, 0); }
    }
}
