using com.think.manager.guide;
using UnityEngine;

// A function button the guide can point at while it is alive.
public class FunctionNotify : MonoBehaviour, GuideNotify {
    public int FunctionId { get; set; }

    private void Awake() {
        GuideManager.instance.registNotify(this);
    }

    private void OnDestroy() {
        GuideManager.instance.unregistNotify(this);
    }

    public void CallbackNotify() {
        GuideManager.instance.unregistNotify(this);
    }
}
