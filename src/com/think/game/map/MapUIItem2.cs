/*
 * Sets what a map tile's overlay shows: the name label, the resource icon and the award tip.
 * FunctionId is handed to the FunctionNotify, so the guide can find this item by function id.
 */
using UnityEngine;

namespace com.think.game.map {
    // The label, resource icon and award tip shown over a map tile.
    public class MapUIItem2 : MonoBehaviour {
        public FunctionNotify _Notify;
        public bool isCapture;
        public UISprite spriteResource;
        public UISprite spriteBackground;
        public UILabel labelName;
        public UILabel labelAwardTip;

        public int FunctionId {
            set { _Notify.FunctionId = value; }
        }

        public string MapName {
            set { labelName.text = value; }
        }

        public void setResourceType(string icon, Vector3 scale, bool show = true) {
            spriteResource.spriteName = icon;
            spriteResource.transform.localScale = scale;
            // With show true, Utils.SetActive also switches on the sprite's children.
            Utils.SetActive(spriteResource.gameObject, show);
        }

        public void addAwardTip(string text) {
            labelAwardTip.text = text;
            Utils.SetActive(labelAwardTip.gameObject, true);
        }
    }
}
