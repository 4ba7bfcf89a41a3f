using UnityEngine;

/// <summary>
/// Keeps this object and its sound alive across scene loads. DontDestroyOnLoad only applies to a
/// root object.
/// </summary>
public class SoundController : MonoBehaviour
{
    // Start is called before the first frame update
    
    void Start()
    {
        // 不会被场景销毁，可以播放所要求的音效
        DontDestroyOnLoad(gameObject);  
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
