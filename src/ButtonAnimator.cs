/*
 * Plays a button animation and a sound together. Click and Hover each fire an Animator trigger and
 * then play the matching AudioEvent. Both need Start to have cached the Animator first.
 */
using UnityEngine;

public class ButtonAnimator : MonoBehaviour
{
    [SerializeField] AudioEvent hoverSound;
    [SerializeField] AudioEvent clickSound;

    string clicked = "clicked";
    string hover = "hover";
    Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Click()
    {
        animator.SetTrigger(clicked);
        clickSound.Play();
    }

    public void Hover()
    {
        animator.SetTrigger(hover);
        hoverSound.Play();
    }
}
