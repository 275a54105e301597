using UnityEngine;

// One step of an iTweenGroup: move or scale target to `to`.
[System.Serializable]
public class iTweenStyle {
    public Transform target;
    public bool scale;
    public Vector3 to;
    public float time;
    public float delay;
}
