/*
 * Watches a set of keys and raises OnKeyGot whenever they match the configured input type. It also
 * mirrors the selected and pressed states into an optional Animator. Update runs CheckInputs each
 * frame with automaticType, and SetSelected lets an owner such as ReelingGame mark which listener
 * is expected next.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyListener : MonoBehaviour
{
    [SerializeField]
    private bool startSelected;

    [SerializeField]
    private Sprite eventSprite;
    public Sprite EventSprite
    {
        get
        {
            return eventSprite;
        }
    }

    [SerializeField] private List<KeyCode> keys = new List<KeyCode>();
    public delegate void RegKeyListener(KeyListener listener);
    public event RegKeyListener OnKeyGot;

    [SerializeField]
    private InputTypes automaticType;
    /// <summary>
    /// Down and Up fire only on the frame a key changes, while Held fires on every frame a key is
    /// down.
    /// </summary>
    public enum InputTypes
    {
        Down,
        Up,
        Held
    }

    private Animator animator;

    private bool selected;

    private GameManager gameManager;

    private void Start()
    {
        var gameController = GameObject.FindWithTag("GameController");
        if (gameController)
        {
            gameManager = gameController.GetComponent<GameManager>();
        }
        animator = GetComponent<Animator>();

        if (startSelected)
        {
            selected = true;
        }
    }

    private void Update()
    {
        if (animator)
        {
            animator.SetBool("Selected", selected);
        }

        if (CheckInputs(automaticType))
        {
            OnKeyGot?.Invoke(this); 
        }
    }

    /// <summary>
    /// Returns true if any listed key matches the requested type this frame; for example, with keys
    /// A and B and type Down it returns true on the frame A is pressed, and an empty list returns
    /// false. Clicked is set to whether any key is held, whatever the type, so calling this from
    /// outside also updates the animator.
    /// </summary>
    public bool CheckInputs(InputTypes type)
    {
        bool clicked = false, listenedTo = false;
        foreach (KeyCode key in keys)
        {
            if (Input.GetKey(key))
            {
                clicked = true;
                if (type == InputTypes.Held)
                {
                    listenedTo = true;
                }
            }
            switch (type)
            {
                case InputTypes.Down:
                    if (Input.GetKeyDown(key))
                    {
                        listenedTo = true;
                    }
                    break;
                case InputTypes.Up:
                    if (Input.GetKeyUp(key))
                    {
                        listenedTo = true;
                    }
                    break;
            }
        }

        if (animator)
        {
            animator.SetBool("Clicked", clicked);
        }

        return listenedTo;
    }

    public void SetSelected(bool state)
    {
        selected = state;
    }
}
