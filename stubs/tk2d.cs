// 2D Toolkit stand-in: tk2dSprite, tk2dSpriteAnimator and tk2dButton, with the members that src/ calls.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName;
    public void SetSprite(string spriteName) => this.spriteName = spriteName;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string defaultClip = "Default";
    // The clip playing, null when stopped.
    public string playing;
    public void Play() => Play(defaultClip);
    public void Play(string clipName) => playing = clipName;
    public void Stop() => playing = null;
}

// A tap on its object sends messageName to targetObject while the button is enabled.
[RequireComponent(typeof(BoxCollider))]
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;
    void OnMouseUp()
    {
        if (enabled && targetObject) targetObject.SendMessage(messageName);
    }
}
