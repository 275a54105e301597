namespace com.think.messages {
    // The server's answer for a new plunder map; no field of it is read.
    public class PlayerNewPlunderMapResponse {
    }
}
