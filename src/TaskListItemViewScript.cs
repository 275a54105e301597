/*
 * Shows one row of the task list. Setting Response fills the row: the operation label, button
 * visibility, a title coloured by trait, the description, the reward text and either the item
 * reward block or the plain one. The buttons send quest requests, jump to the target through the
 * task guide, or open the item detail screen.
 */
using UnityEngine;
using com.think;
using com.think.messages;
using com.think.data.cache.task;
using System.Text;

public class TaskListItemViewScript : MonoBehaviour {

	public UILabel labelTitle;
	public UILabel labelDesc;
	public UILabel labelAwardItemName;
	public UILabel labelAward;
    public UILabel labelAward2;
    public GameObject btnUp;
	public GameObject btnDown;
	public UILabel labelTaskOperation;
    public GameObject T1;
    public GameObject T2;
	public UISprite itemIcon;
	
	public TaskViewScript parentViewer;
	
	private QuestResponse response;
	
	public QuestResponse Response{
		get{
			return response;
		}
		set{
			response = value;
			Init();
		}
	}

	private void Init() {
		
		// State 2 labels the button "交付任务" and makes it send request 1; any other state labels it
		// "寻找目标" and makes it guide to the target.
		labelTaskOperation.text = response.QuestState == 2 ? "交付任务" : "寻找目标";
		Utils.SetActive(btnDown, false);
        string[] targets = response.QuestTarget.Split('#');
		// The button shows for the daily state, or when the first '#' part of the target is not
		// "0"; for example, a non-daily target of "0#5" hides it.
		Utils.SetActive(btnUp, response.QuestState == TaskManager.TASK_Daily ||response.QuestState != TaskManager.TASK_Daily && targets[0] != "0");
		// An out-of-range trait is written back as 1 on the response itself, before the title
		// colour is picked.
		if (response.QuestTrait < 1 || response.QuestTrait > 5) {
			response.QuestTrait = 1;
		}

		labelTitle.text = response.QuestName;
		labelTitle.color = Color_.GetTraitColor(response.QuestTrait);
		labelDesc.text = response.QuestDesc + response.QuestTargetProgressDesc;
		StringBuilder builder = new StringBuilder();
		// Each positive reward adds a label and its amount followed by two spaces: Money 500 and
		// Exp 20 give "铜钱+500  君主经验+20  ".
		if ( response.Exploit > 0) {
            builder.Append("军功+").Append(response.Exploit).Append("  ");
        }
		if ( response.Money>0) {
			builder.Append("铜钱+").Append(response.Money).Append("  ");
        }
		if ( response.Prestige>0) {
			builder.Append("玉石+").Append(response.Prestige).Append("  ");
        }
		if ( response.Exp>0) {
			builder.Append("君主经验+").Append(response.Exp).Append("  ");
        }
        if ( response.General_exp>0) {
            builder.Append("武将经验+").Append(response.General_exp).Append("  ");
        }
        if ( response.Gold>0) {
            builder.Append("元宝+").Append(response.Gold).Append("  ");
        }
        if ( response.Token>0) {
            builder.Append("军令+").Append(response.Token).Append("  ");
        }
        // T1 is shown for an item reward and T2 otherwise, so exactly one of them is visible.
        Utils.SetActive(T1, response.ItemID != 0);
        Utils.SetActive(T2, response.ItemID == 0);

        // An item ID with no detail still shows T1 and its reward text, without the item's name
        // and icon.
        if (response.ItemID != 0 && response.ItemDetailResponse != null) {
			labelAwardItemName.text = response.ItemDetailResponse.GoodsName;
			labelAwardItemName.color = Color_.GetTraitColor(response.ItemDetailResponse.Trait);
			labelAward.text = builder.ToString();

            itemIcon.spriteName = string.Empty+response.ItemDetailResponse.IconID;
		}else{
            (response.ItemID != 0 ? labelAward : labelAward2).text = builder.ToString();
		}
    }



    private void OnPressTaskRapidCompletion() {

        RequestFactory.GetQuestRequest(3, response.QuestType, response.QuestID);

    }

    private void OnPressTaskOperation() {
        if (response.QuestState == 2) {

            RequestFactory.GetQuestRequest(1, response.QuestType, response.QuestID);

        } else {
            // Any other state sends the '#'-joined target string to the task guide and closes the
            // list.
            SceneManager.Instance.GetTaskGuide(response.QuestTarget);
            parentViewer.OnBack();
        }
    }

    private void OnPressDetail() {
		// Scene 60008 opens the item detail view, which is given type 255 and this row's item
		// detail.
		ItemDetailViewScript script = SceneManager.Instance.loadScene<ItemDetailViewScript>(60008);
		if(script)
		{
			script.Type = 255;
			script.ItemDetail = response.ItemDetailResponse;
		}
    }
}
