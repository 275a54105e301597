/*
 * Each frame moves the camera toward a point built from center's local position, keeping the
 * camera's own z and shifting y by its pitch, either smoothly or in one step. DestroyThis waits
 * half a second, snaps to that point and then removes the component.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour
{
    public float smoothSpeed = 24;

    public Transform center { get; set; }

    Transform cachedTransform;
    void Awake()
    {
        cachedTransform = transform;
    }

    /// <summary>
    /// center must be assigned before the component is enabled, since every frame reads its
    /// position.
    /// </summary>
    void Update()
    {
        if (enabled)
        {
            Vector3 vT = getCameraPosition(center.localPosition, this.transform.localRotation.eulerAngles.x);
            float distance = Vector3.Distance(vT, cachedTransform.localPosition);
            if (!Mathf.Approximately(distance, 0.01f))
            {
                if (smoothSpeed > 0f)
                {
                    // The Lerp factor is deltaTime times smoothSpeed: at 60 fps and speed 24 each
                    // frame covers 40% of the remaining gap, and a factor above 1 is clamped, so
                    // the camera snaps.
                    cachedTransform.localPosition = Vector3.Lerp(cachedTransform.localPosition, vT, Time.deltaTime * smoothSpeed);
                }
                else
                {
                    cachedTransform.localPosition = vT;
                }
            }
        }
    }

    public void DestroyThis()
    {
        Invoke("DestroyThisHelper", 0.5f);
    }

    private void DestroyThisHelper()
    {
        Vector3 vT = getCameraPosition(center.localPosition, this.transform.localRotation.eulerAngles.x);
        cachedTransform.localPosition = vT;
        DestroyImmediate(this);
    }

    private Vector3 getCameraPosition(Vector3 p, float angle)
    {
        float tmpZ = this.transform.localPosition.z;
        // y shifts by tan(angle)*z, e.g. at 45° and z -10, y drops by 10.
        return new Vector3(p.x, p.y + Mathf.Tan(Mathf.Deg2Rad * angle) * tmpZ, tmpZ);
    }
}
