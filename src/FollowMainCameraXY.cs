/*
 * After other updates each frame, moves this object to the main camera's X and Y while keeping its
 * own Z.
 */
using UnityEngine;

public class FollowMainCameraXY : MonoBehaviour
{
    private void LateUpdate ()
    {
        var newPosition = Camera.main.transform.position;
        newPosition.z = transform.position.z;
        transform.position = newPosition;
    }
}
