/*
 * Places the camera each frame at startingPosition's x and z, following the target's y but never
 * dropping below a rest height.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour {

    public Transform target;
    public Vector3 startingPosition = new Vector3(0, 3.5f, -10);
    public float startingOrthographicSize = 6.25f;

    private Vector3 tmpPosition;
    public float debugFloat;

    void Update()
    {
        Vector3 restPosition = startingPosition;

        // Rest height scales with orthographic size: the defaults give y 3.5 at size 6.25 and y 7
        // at size 12.5.
        restPosition.y = Camera.main.orthographicSize * startingPosition.y / startingOrthographicSize;

        tmpPosition = restPosition; tmpPosition.y = target.position.y;

        transform.position = tmpPosition;

        if (transform.position.y < restPosition.y)
        {
            transform.position = restPosition;
        }
    }
}
