using UnityEngine;

// Calls myHelp every frame.
public class HelpControl : MonoBehaviour {
    public System.Action myHelp;

    private void Update() {
        if (myHelp != null) myHelp();
    }
}
