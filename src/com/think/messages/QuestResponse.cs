/*
 * A plain holder for one quest as sent by the server: its id, type, state, trait, texts, reward
 * amounts, an item id and that item's details. Each property only reads or writes its backing
 * field, with no checks or conversion. An unset number reads 0, and an unset text or
 * ItemDetailResponse reads null.
 */
namespace com.think.messages {
    // One quest, from the server.
    public class QuestResponse {
        private int _questID;
        private int _questType;
        private int _questState;
        private int _questTrait;
        private string _questName;
        private string _questDesc;
        private string _questTarget;
        private string _questTargetProgressDesc;
        private int _exploit;
        private int _money;
        private int _prestige;
        private int _exp;
        private int _general_exp;
        private int _gold;
        private int _token;
        /// <summary>
        /// ItemID and the item's details are separate fields; setting one leaves the other as it
        /// was.
        /// </summary>
        private int _itemID;
        private ItemDetailResponse _itemDetailResponse;

        public int QuestID { get { return _questID; } set { _questID = value; } }
        public int QuestType { get { return _questType; } set { _questType = value; } }
        public int QuestState { get { return _questState; } set { _questState = value; } }
        public int QuestTrait { get { return _questTrait; } set { _questTrait = value; } }
        public string QuestName { get { return _questName; } set { _questName = value; } }
        public string QuestDesc { get { return _questDesc; } set { _questDesc = value; } }
        public string QuestTarget { get { return _questTarget; } set { _questTarget = value; } }
        public string QuestTargetProgressDesc { get { return _questTargetProgressDesc; } set { _questTargetProgressDesc = value; } }
        public int Exploit { get { return _exploit; } set { _exploit = value; } }
        public int Money { get { return _money; } set { _money = value; } }
        public int Prestige { get { return _prestige; } set { _prestige = value; } }
        public int Exp { get { return _exp; } set { _exp = value; } }
        public int General_exp { get { return _general_exp; } set { _general_exp = value; } }
        public int Gold { get { return _gold; } set { _gold = value; } }
        public int Token { get { return _token; } set { _token = value; } }
        public int ItemID { get { return _itemID; } set { _itemID = value; } }
        public ItemDetailResponse ItemDetailResponse { get { return _itemDetailResponse; } set { _itemDetailResponse = value; } }
    }
}
