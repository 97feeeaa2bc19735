/*
 * Scales the sprite uniformly every frame so its width fills the view of the orthographic main
 * camera.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ResizeSpriteBasedOnCameraWidth : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        Resize();
    }

    private void LateUpdate()
    {
        Resize();
    }

    /// <summary>
    /// With orthographicSize 5 on a 1080x1920 screen, the view is 10 high and 5.625 wide, so a
    /// sprite 2 units wide gets scale 2.8125 on x and y.
    /// </summary>
    public void Resize()
    {
        transform.localScale = Vector3.one;

        var width = spriteRenderer.sprite.bounds.size.x;

        var worldScreenHeight = Camera.main.orthographicSize * 2;
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        var scale = transform.localScale;

        scale.x = worldScreenWidth / width;
        scale.y = scale.x;

        transform.localScale = scale;
    }
}
