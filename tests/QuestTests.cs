/*
 * Tests quest list rows, their reward text and layout, their buttons and the panel that refreshes
 * the task count. Rows registers prefabs for the list (60001), the target screen (60003), item
 * detail (60008) and the row (60002), then loads the list. It clones one row per QuestResponse
 * under the list and sets parentViewer before Response. Buttons are UIButtonEventScript children
 * that route OnClick to a named method on a target. Tests read labels, active flags and the
 * GameServer.Requests log.
 */
using System.Linq;
using com.think;
using com.think.messages;
using UnityEngine;
using Xunit;

public class QuestTests : GameTest {
	/// <summary>
	/// Counts OnPressUpdateTaskLv messages so the refresh test can see that the panel passed the
	/// press on to its receiver.
	/// </summary>
	class Receiver : MonoBehaviour { public int presses; void OnPressUpdateTaskLv() { presses++; } }

	/// <summary>
	/// Adds a button child named after fn that sends clicks to fn on target. Child order matters:
	/// tests reach buttons by index, e.g. a row's rapid-completion button is child 2, after the
	/// operation button and "down".
	/// </summary>
	static GameObject Btn(GameObject p, GameObject target, string fn) {
		var b = Child<UIButtonEventScript>(p, fn); b.target = target; b.functionName = fn;
		return b.gameObject;
	}

	static void Click(GameObject go) { go.SendMessage("OnClick", SendMessageOptions.RequireReceiver); }

	/// <summary>
	/// QuestType is 10 + id, so quests 1 and 2 show up as 11 and 12 in requests. A nonzero item
	/// with detail false leaves ItemDetailResponse null.
	/// </summary>
	static QuestResponse Quest(int id, int state, string target, int trait = 2, int item = 0, bool detail = true) {
		return new QuestResponse { QuestID = id, QuestType = 10 + id, QuestState = state, QuestTrait = trait, QuestName = "Q" + id, QuestDesc = "杀敌",
			QuestTarget = target, QuestTargetProgressDesc = "(1/5)", Money = 100, Gold = 5, ItemID = item,
			ItemDetailResponse = item != 0 && detail ? new ItemDetailResponse { GoodsName = "物" + item, Trait = 4, IconID = item } : null };
	}

	// Quest list 60001, a row a quest; target screen 60003; item detail 60008.
	TaskListItemViewScript[] Rows(params QuestResponse[] quests) {
		Prefab(60001, () => new GameObject("tasks").AddComponent<TaskViewScript>().gameObject);
		Prefab(60003, () => new GameObject("target").AddComponent<SceneViewer>().gameObject);
		Prefab(60008, () => {
			var go = new GameObject("detail"); var d = go.AddComponent<ItemDetailViewScript>();
			d.labelName = Child<UILabel>(go, "name"); d.spriteIcon = Child<UISprite>(go, "icon");
			return go;
		});
		GameObject row = Prefab(60002, () => {
			var go = new GameObject("row"); var r = go.AddComponent<TaskListItemViewScript>();
			r.btnUp = Btn(go, go, "OnPressTaskOperation");
			r.labelTaskOperation = Child<UILabel>(r.btnUp, "op");
			r.btnDown = Child<UIWidget>(go, "down").gameObject;
			Btn(go, go, "OnPressTaskRapidCompletion");
			r.labelTitle = Child<UILabel>(go, "title"); r.labelDesc = Child<UILabel>(go, "desc");
			r.T1 = Child<UIWidget>(go, "T1").gameObject; r.T2 = Child<UIWidget>(go, "T2").gameObject;
			r.labelAwardItemName = Child<UILabel>(r.T1, "item"); r.labelAward = Child<UILabel>(r.T1, "award");
			r.itemIcon = Btn(r.T1, go, "OnPressDetail").AddComponent<UISprite>();
			r.labelAward2 = Child<UILabel>(r.T2, "award2");
			return go;
		});
		var list = SceneManager.Instance.loadScene<TaskViewScript>(60001);
		return quests.Select(q => {
			// Clones the row prefab under the list. parentViewer is set before Response, the
			// setter that fills the row.
			var r = Utils.getInst(list.gameObject, row).GetComponent<TaskListItemViewScript>();
			r.parentViewer = list; r.Response = q;
			return r;
		}).ToArray();
	}

	[Fact]
	public void RowShowsOperationUpButtonTitleAndDescription() {
		var r = Rows(Quest(1, 2, "0", trait: 9), Quest(2, 1, "60003#5", trait: 4), Quest(3, 3, "0"));
		// State 2 gets the delivery label and a hidden up button; states 1 and 3 share the other
		// label with the button shown.
		Assert.Equal(new[] { "交付任务", "寻找目标", "寻找目标" }, r.Select(x => x.labelTaskOperation.text));
		Assert.Equal(new[] { false, true, true }, r.Select(x => x.btnUp.activeSelf));
		// The out-of-range trait 9 is expected to be stored back as 1 and coloured as trait 1,
		// while trait 4 keeps its own colour.
		Assert.Equal(1, r[0].Response.QuestTrait);
		Assert.Equal(Color_.GetTraitColor(1), r[0].labelTitle.color);
		Assert.Equal(Color_.GetTraitColor(4), r[1].labelTitle.color);
		Assert.Equal("Q2 杀敌(1/5)", r[1].labelTitle.text + " " + r[1].labelDesc.text);
	}

	[Theory]
	[InlineData(-1, 100, 0, 0, 0, 5, 0, "铜钱+100  元宝+5  ")]
	[InlineData(1, 2, 3, 4, 5, 6, 7, "军功+1  铜钱+2  玉石+3  君主经验+4  武将经验+5  元宝+6  军令+7  ")]
	public void RewardTextListsOnlyRewardsOverZero(int exploit, int money, int prestige, int exp, int gexp, int gold, int token, string text) {
		var q = Quest(1, 1, "0");
		// Each positive reward appears as its label, "+", the value and two spaces, in the order
		// of the second case; zero and negative values (exploit −1) are left out.
		q.Exploit = exploit; q.Money = money; q.Prestige = prestige; q.Exp = exp; q.General_exp = gexp; q.Gold = gold; q.Token = token;
		Assert.Equal(text, Rows(q)[0].labelAward2.text);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(7, false)]
	[InlineData(7, true)]
	public void LayoutFollowsTheItemReward(int item, bool detail) {
		var r = Rows(Quest(1, 1, "0", item: item, detail: detail))[0];
		// With no item, only T2 is shown and the rewards go to labelAward2. With an item, T1 is
		// shown and they go to labelAward.
		Assert.Equal((item != 0, item == 0), (r.T1.activeSelf, r.T2.activeSelf));
		Assert.Equal("铜钱+100  元宝+5  ", (item != 0 ? r.labelAward : r.labelAward2).text);
		// Without item detail the name and icon are both empty and the name takes trait 1's
		// colour; with detail they show the goods name, the icon id and trait 4's colour.
		Assert.Equal(detail ? "物7 7" : " ", r.labelAwardItemName.text + " " + r.itemIcon.spriteName);
		Assert.Equal(Color_.GetTraitColor(detail ? 4 : 1), r.labelAwardItemName.color);
	}

	[Fact]
	public void DeliverAndCompleteSendTheirRequests() {
		var r = Rows(Quest(1, 2, "60003#5"), Quest(2, 1, "0"));
		Click(r[0].btnUp);
		Click(r[1].transform.GetChild(2).gameObject);
		// The second and third numbers are each quest's QuestType and QuestID as built by Quest;
		// delivering and rapid completion differ only in the first number.
		Assert.Equal(new[] { "GetQuestRequest 1 11 1", "GetQuestRequest 3 12 2" }, GameServer.Requests);
	}

	[Fact]
	public void FindTargetOpensTheTargetAndClosesTheList() {
		var r = Rows(Quest(1, 1, "0"), Quest(2, 1, "60003#5"));
		// A target of "60003#5" opens scene 60003; after the step the list is destroyed, so its
		// rows' parentViewer compares equal to null.
		Click(r[1].btnUp);
		Engine.Step();
		Assert.True(r[0].parentViewer == null);
		Assert.Equal(new[] { 60003 }, SceneManager.Instance.sceneIds);
	}

	[Fact]
	public void DetailOpensTheItemScreen() {
		var r = Rows(Quest(1, 1, "0", item: 7), Quest(2, 1, "0", item: 9));
		Click(r[1].itemIcon.gameObject);
		var d = (ItemDetailViewScript)SceneManager.Instance.scenes[60008];
		// The icon click on the second row opens the detail for that row's item 9, with Type 255.
		Assert.Equal("255 物9 9", d.Type + " " + d.labelName.text + " " + d.spriteIcon.spriteName);
	}

	[Fact]
	public void RefreshPanelShowsUsedOfMaxCostAndForwardsPress() {
		var p = Scene(() => {
			var go = new GameObject("update"); var u = go.AddComponent<TaskInfoUpdateScript>();
			u.labelTaskNum = Child<UILabel>(go, "num"); u.labelUpdateGold = Child<UILabel>(go, "gold");
			u.receiver = Child<Receiver>(go, "receiver").gameObject;
			Btn(go, go, "OnPressUpdateTask");
			return u;
		});
		// Response writes "Times / MaxTimes"; SetMaxTime and SetTime each replace one side, and
		// SetGold shows the cost in parentheses.
		p.Response = new QuestListResponse { Times = 2, MaxTimes = 5 };
		Assert.Equal("2 / 5", p.labelTaskNum.text);
		p.SetMaxTime(8);
		Assert.Equal("2 / 8", p.labelTaskNum.text);
		p.SetTime(3); p.SetGold(20);
		Assert.Equal("3 / 8 (20元宝)", p.labelTaskNum.text + " " + p.labelUpdateGold.text);
		// Child 3 is the OnPressUpdateTask button, after num, gold and receiver; a single click
		// reaches the receiver exactly once.
		Click(p.transform.GetChild(3).gameObject);
		Assert.Equal(1, p.receiver.GetComponent<Receiver>().presses);
	}
}
