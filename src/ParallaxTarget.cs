using UnityEngine;

public class ParallaxTarget : MonoBehaviour
{
    [SerializeField] Vector2 followAmount = Vector2.zero;

    private ParrallaxEye eye;

    Vector2 startPos;

    private void Start()
    {
        startPos = transform.localPosition;
        eye = FindObjectOfType<ParrallaxEye>();
    }

    void Update()
    {
        // Offset is the eye's world position divided per axis by followAmount. Eye x 10 with
        // followAmount x 5 shifts this target by 2. A zero axis does not follow.
        if (eye != null)
            transform.localPosition = startPos + new Vector2(followAmount.x == 0f ? 0f : eye.transform.position.x / followAmount.x, followAmount.y == 0f ? 0f : eye.transform.position.y / followAmount.y);
           
    }
}
