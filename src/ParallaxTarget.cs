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
        // followAmount x 5 shifts this target by 2.
        if (pe != null)
            transform.localPosition = startPos + (Vector2)pe.transform.position / followAmount;
           
    }
}
