/*
 * Shows a task count as used over limit and the gold cost of a refresh, and forwards the refresh
 * press to receiver.
 */
using UnityEngine;
using com.think.messages;
public class TaskInfoUpdateScript : MonoBehaviour {

    public UILabel labelTaskNum;
    public UILabel labelUpdateGold;

    public GameObject receiver;

    private int time;
    private int maxTime;

    /// <summary>
    /// Setting Response stores and shows both the used count and the limit.
    /// </summary>
    public QuestListResponse Response{
        set{
            time = value.Times;
            maxTime = value.MaxTimes;
            labelTaskNum.text = value.Times+ " / "+value.MaxTimes;
        }
    }

    void OnPressUpdateTask() {
        // The message is sent without requiring a handler, so a receiver that lacks
        // OnPressUpdateTaskLv just ignores the press.
        receiver.SendMessage("OnPressUpdateTaskLv", SendMessageOptions.DontRequireReceiver);
    }

    public void SetGold(int gold) {
        labelUpdateGold.text = "(" + gold + "元宝)";
    }

    /// <summary>
    /// Each of these setters changes one value and redraws with the other stored value, which stays
    /// 0 until Response or the other setter sets it.
    /// </summary>
    public void SetTime(int times) {
        time = times;
        labelTaskNum.text = time + " / " + maxTime;
    }

    public void SetMaxTime(int times) {
        maxTime = times;
        labelTaskNum.text = time + " / " + maxTime;
    }
}
