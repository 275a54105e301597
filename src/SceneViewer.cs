/*
 * Screens derive from this and override the _On hooks, which Unity's Awake, Start and OnDestroy
 * forward to. OnBack closes through SceneManager when this viewer is the one registered under
 * sceneId; otherwise it destroys its own object directly.
 */
using UnityEngine;

// Base of the screens: lifecycle hooks and closing through SceneManager.
public class SceneViewer : MonoBehaviour {
    public int sceneId;

    private void Awake() { _OnAwake(); }
    private void Start() { _OnStart(); }
    private void OnDestroy() { _OnDestroy(); }

    protected virtual void _OnAwake() { }
    protected virtual void _OnStart() { }
    protected virtual void _OnDestroy() { }

    public virtual void OnBack() {
        if (SceneManager.Instance.scenes.ContainsKey(sceneId) && SceneManager.Instance.scenes[sceneId] == this) {
            SceneManager.Instance.RemoveScene(sceneId);
        } else {
            Destroy(gameObject);
        }
    }
}
