/*
 * Builds one space-separated line per request, the method name followed by each argument's
 * ToString value, and hands it to NetClient.Send. sendDungeonRequest is SendDungeonRequest with
 * isCheck fixed to true.
 */
using com.think.tool.net;

namespace com.think.messages {
    // Sends each request as one line: its name and its arguments.
    public static class RequestFactory {
        public static void SendDungeonRequest(int type, int dungeonId, int index, int mapId, bool isAuto, int times, bool isCheck) {
            send("SendDungeonRequest", type, dungeonId, index, mapId, isAuto, times, isCheck);
        }

        public static void sendDungeonRequest(int type, int dungeonId, int index, int mapId, bool isAuto, int times) {
            SendDungeonRequest(type, dungeonId, index, mapId, isAuto, times, true);
        }

        public static void SendPlayerRecruitGeneralRequest(int type, int generalId, int index, int pos) {
            send("SendPlayerRecruitGeneralRequest", type, generalId, index, pos);
        }

        public static void GetQuestRequest(int type, int questType, int questId) {
            send("GetQuestRequest", type, questType, questId);
        }

        static void send(string name, params object[] args) {
            // For example, sendDungeonRequest(0, 7, 0, 0, false, 0) sends "SendDungeonRequest 0 7
            // 0 0 False 0 True"; bools print capitalised.
            NetClient.Send(name + " " + string.Join(" ", args));
        }
    }
}
