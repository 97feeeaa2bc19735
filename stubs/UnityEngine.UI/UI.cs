// Part of a plain stand-in for the Unity engine (its UI part), written for this project (not Unity's code).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : Behaviour
{
    public Color color = Color.white;
    public Material material;
}

public class Text : Graphic
{
    public string text = "";
}

public class Image : Graphic { }

public class Selectable : Behaviour
{
    public bool interactable = true;
}

public class Button : Selectable
{
    public class ButtonClickedEvent : UnityEvent { }

    public ButtonClickedEvent onClick = new ButtonClickedEvent();

    internal override void OnCloned()
    {
        var copy = new ButtonClickedEvent();
        copy.listeners = new List<UnityAction>(onClick.listeners);
        onClick = copy;
    }
}
