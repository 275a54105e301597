using UnityEngine;

// A button that sends functionName to target when clicked.
public class UIButtonEventScript : MonoBehaviour {
    public GameObject target;
    public string functionName;

    private void OnClick() {
        target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}
