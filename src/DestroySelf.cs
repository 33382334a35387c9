using UnityEngine;

public class DestroySelf : MonoBehaviour
{
	/// <summary>
	/// If true, GameObject begins timer for self destruction on Start()
	/// </summary>
	[SerializeField] private bool timedDestruction = true;

	/// <summary>
	/// Time in seconds until self destruction 
	/// </summary>
    [SerializeField] private float timeUntilDestroy = 1f;

	private void Start()
	{
		if(!timedDestruction){
			return;
		}
		// Both paths wait timeUntilDestroy seconds. With timedDestruction off, nothing is
		// destroyed until DestroyMe is called.
		Destroy(gameObject, timeUntilDestroy);
	}

	/// <summary>
	/// Begins timer to self destruct
	/// </summary>
	public void DestroyMe(){
		Destroy(gameObject, timeUntilDestroy);
	}
}
