/*
 * On every collision enter and stay, logs each contact pair and draws each contact normal as a ray
 * from the contact point, colored by its direction.
 */
using UnityEngine;

public class DebugPhysicContacts : MonoBehaviour
{
    public Color color = Color.blue;

    private void OnCollisionStay(Collision collision)
    {

        drawRayDebug(collision);

    }

    void OnCollisionEnter(Collision collision)
    {

        drawRayDebug(collision);

    }

    void drawRayDebug(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            // Reset for each contact: red for right, green for left, cyan for up, magenta for
            // down, and blue for any normal not along one of these axes.
            color = Color.blue;
            print(contact.thisCollider.name + " hit " + contact.otherCollider.name);
            if (contact.normal == Vector3.right)
            {
                color = Color.red;
            }
            if (contact.normal == Vector3.left)
            {
                color = Color.green;
            }
            if (contact.normal == Vector3.up)
            {
                color = Color.cyan;
            }
            if (contact.normal == Vector3.down)
            {
                color = Color.magenta;
            }
            Debug.DrawRay(contact.point, contact.normal, color);
        }
    }
}
