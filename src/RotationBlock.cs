/*
 * Resets its object's world rotation to identity every frame, keeping a fixed orientation under
 * any parent.
 */
using UnityEngine;

public class RotationBlock : MonoBehaviour
{
    Transform thisTr;

    private void Awake()
    {
        thisTr = transform;
    }

    private void Update()
    {
        thisTr.rotation = Quaternion.identity;
    }
}
