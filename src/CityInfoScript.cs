using com.think.game.manager.model;
using UnityEngine;

// A city on the stronghold screen; a click shows its detail.
public class CityInfoScript : MonoBehaviour {
    public UILabel labelName;
    private CityItem cItem;

    public CityItem CItem {
        set { cItem = value; labelName.text = cItem.CityName; }
    }

    public NewConquerMapViewScript MParnt { get; set; }

    private void OnClick() {
        MParnt.CheckCityDetail(cItem.CityName, cItem.CityDetail);
    }
}
