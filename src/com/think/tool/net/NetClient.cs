namespace com.think.tool.net {
    // Sends request lines to the game server.
    public static class NetClient {
        public static void Send(string line) {
            GameServer.Receive(line);
        }
    }
}
