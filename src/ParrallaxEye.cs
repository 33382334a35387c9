using UnityEngine;

/// <summary>
/// Has no behaviour. ParallaxTarget finds it and reads its position.
/// </summary>
public class ParrallaxEye : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
