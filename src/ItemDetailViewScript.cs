using com.think;
using com.think.messages;

// Shows an item's name in its trait colour and its icon.
public class ItemDetailViewScript : SceneViewer {
    public UILabel labelName;
    public UISprite spriteIcon;

    public int Type { get; set; }

    public ItemDetailResponse ItemDetail {
        set {
            labelName.text = value.GoodsName;
            labelName.color = Color_.GetTraitColor(value.Trait);
            spriteIcon.spriteName = value.IconID.ToString();
        }
    }
}
