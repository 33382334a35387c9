using UnityEngine;

public class ParallaxTarget : MonoBehaviour
{
    [SerializeField] Vector2 followAmount = Vector2.zero;

    private ParrallaxEye pe;

    Vector2 startPos;

    private void Start()
    {
        startPos = transform.localPosition;
        pe = FindObjectOfType<ParrallaxEye>();
    }

    void Update()
    {
        // Offset is the eye's world position divided per axis by followAmount. Eye x 10 with
        // followAmount x 5 shifts this target by 2. A zero axis does not follow.
        if (pe != null)
            transform.localPosition = startPos + new Vector2(followAmount.x == 0f ? 0f : pe.transform.position.x / followAmount.x, followAmount.y == 0f ? 0f : pe.transform.position.y / followAmount.y);
           
    }
}
