using UnityEngine;

public class Fader : MonoBehaviour
{
    private Animator animator;
    public int fadeState = 0;

    // Start is called before the first frame update
    void Start()
    
    {
        // Copies fadeState to the animator once at start. Later changes to the field are not
        // forwarded.
        animator = GetComponent<Animator>();

        //sets up animator
        animator.SetInteger("fadeState", fadeState);

    }
}
