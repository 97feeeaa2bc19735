/*
 * Ends the game when the object named Player, while alive, stays inside this trigger on a platform
 * that has not been dropped yet.
 */
using UnityEngine;

public class PlatformSideCollider : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if (other.name == "Player" && !(other.GetComponent<PlayerControl3>().isDead) && !(transform.parent.GetComponent<Platform>().Touched))
        {
            Debug.Log("Collision " + other.gameObject.name);
            GameManager.Instance.GameOver("HitPlatform");
        }
    }
}
