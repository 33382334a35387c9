using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Hook : MonoBehaviour
{
	[SerializeField, Tooltip("The layers in which the hook will sink")]
	private LayerMask floatingLayers;

	private Rigidbody2D body;

	/// <summary>
	/// rigidbody of the hook
	/// </summary>
	public Rigidbody2D Body { get { return body; } }

	/// <summary>
	/// Event called when the hook's state is submerged
	/// </summary>
	public event RegBool SetSubmerged;
	/// <summary>
	/// Event called when the hook intersects with any fish
	/// </summary>
	public event HookHolder.RegFish HookFish;

	/// <summary>
	/// Delegate for event that is called with a bool<br></br>
	/// bool - represents the state of the hook
	/// </summary>
	/// <param name="value"></param>
	public delegate void RegBool(bool value);

	public Sonity.SoundEvent waterIMP;

    public Sonity.SoundEvent waterSplash;

    private void Start()
	{
        
		// Body is null until Start has run.
		body = GetComponent<Rigidbody2D>();
	}
	private void OnTriggerEnter2D(Collider2D collision)
	{
		Fish fish = collision.GetComponent<Fish>();
		if(fish)
		{
			// HookFish is invoked directly, so a subscriber must exist before any fish can touch
			// the hook.
			HookFish(fish);
		}
		
		// Tests the collider's layer bit against the mask, e.g. layer 4 checks bit 16.
		if((floatingLayers & (1 << collision.gameObject.layer)) != 0)
		{
			SetSubmerged?.Invoke(true);
		    waterIMP.Play(transform);
			
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if((floatingLayers & (1 << collision.gameObject.layer)) != 0){
			// With overlapping water colliders, leaving any one of them reports not submerged.
			SetSubmerged?.Invoke(false);

            waterSplash.Play(transform);
            
        }
    }
}
