/*
 * A plain holder for an item's name, trait and icon id; ItemDetailViewScript feeds Trait to
 * Color_.GetTraitColor and shows IconID as a sprite name.
 */
namespace com.think.messages {
    // An item's details, from the server.
    public class ItemDetailResponse {
        private string _goodsName;
        private int _trait;
        private int _iconID;

        public string GoodsName { get { return _goodsName; } set { _goodsName = value; } }
        public int Trait { get { return _trait; } set { _trait = value; } }
        public int IconID { get { return _iconID; } set { _iconID = value; } }
    }
}
