/*
 * Keeps a dungeon response given by its owner and, on selection, sends a dungeon request built
 * from that response's ids and type.
 */
using UnityEngine;
using com.think.messages;

public class BoxItem2 : MonoBehaviour
{

    private DungeonModelResponse response;
    public DungeonModelResponse Response
    {
        set { response = value; }
    }

    public void OnSelection()
    {
        RequestFactory.SendDungeonRequest(7, response.DungeonId, 0, response.DungeonMapID, false, 0, response.DungeonType != 4);
    }
}
