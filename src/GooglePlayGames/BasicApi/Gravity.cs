/*
 * Popup positions passed to SetGravityForPopups; the values are fixed integers, not a sequence.
 */
namespace GooglePlayGames.BasicApi
{
    using UnityEngine;

    public enum Gravity
    {
        TOP = 0x30, 
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 0x1
    }
}
