// A hero that can be chosen at the start.
public class SSGeneralItem {
    public int generalId;
    public string generalName;
    public int generalSpec;
    public int generalIcon;
    public string generalTalk, generalSpecialDesc, generalImage;
}
