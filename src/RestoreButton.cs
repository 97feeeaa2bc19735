/*
 * Hides its game object as soon as the component starts.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class RestoreButton : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
    }
}
