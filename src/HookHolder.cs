/*
 * Drives a fishing rod. Holding CastKey charges, releasing it launches the Hook, and the hook
 * falls under custom gravity until Hook reports water, then sinks. Holding ReelKey pulls it back.
 * Update reads input and redraws a sagging LineRenderer line, while FixedUpdate moves the hook;
 * both share the active, submerged and charging flags. All rod state resets whenever GameManager
 * is not Focused. When the hook touches a fish it is pulled home and OnFishHooked passes the fish
 * on to listeners such as CatchListener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator), typeof(LineRenderer))]//LineRenderer Component Included
public class HookHolder : MonoBehaviour
{
	[Header("Setup"), SerializeField, Tooltip("Required. The hook to cast")]
	private Hook hook;
	/// <summary>
	/// Event called when fish is hooked by <see cref="Hook"/>
	/// </summary>
	public static event RegFish OnFishHooked;

	/// <summary>
	/// Delegate for event that is called with a <see cref="Fish"/><br></br>
	/// Fish - the caught fish
	/// </summary>
	/// <param name="fish">the caught fish</param>
	public delegate void RegFish(Fish fish);

    [SerializeField]
    private Animator caster;

    /// <summary>
    /// x is the launch speed at zero charge and y at full charge; Cast lerps between them by
    /// currentCharge.
    /// </summary>
    [Header("Stats"), SerializeField, Tooltip("The minimum and maximum casting speeds in that order")]
	private Vector2 castForces = Vector2.up;
	/// <summary>
	/// A zero vector is replaced by the hook's right direction in OnValidate and Start.
	/// </summary>
	[SerializeField, Tooltip("The angle at which the hook is cast. Can be set arbitrarily or using parent's right direction")]
	private Vector2 castDirection = Vector2.zero;//up parent right
	[SerializeField, Tooltip("The time it takes to charge to maximum cast force")]
	private float castChargeTime = 1f;
	[SerializeField, Tooltip("The hook's acceleration downwards when falling")]
	private float gravity = .1f;
	[SerializeField, Tooltip("The speed at which the hook accelerates in water")]
	private float submergedControl = 5f;
	[SerializeField, Tooltip("The weight corresponds to which speed at which the hook sinks")]
	private float weight = 1f;
	[SerializeField, Tooltip("The speed at which the hook approaches the caster when reeled")]
	private float reelSpeed = 1f;

	[Header("Visual"), SerializeField, Tooltip("The visual \"resolution\" of the fishing line")]
	private float linePointsPerUnit = 5f;
	/// <summary>
	/// The longest hook-to-holder distance since the last Collect. Reel counts it down and ends the
	/// cast at zero.
	/// </summary>
	private float maxAcquiredDistance = 0f;

    [SerializeField]
    private UnityEngine.UI.Image chargeImage;

    [SerializeField]
    private AnimationCurve chargeFillCurve = new AnimationCurve(new Keyframe(0f,0f),new Keyframe(1f,1f));

    [SerializeField]
    private float lineLooseness = 1f;
    [SerializeField]
    private Vector2 lineLoosenessAdjustment = Vector2.one;

    private bool active = false, submerged = false, charging = false;
    private float currentCharge = 0f;

	/// <summary>
	/// The line sag. current eases toward desired; Loosen raises desired and Reel sets it to zero.
	/// </summary>
	private float desiredLineLooseness = 0f, currentLineLooseness = 0f;

	private string activeParameter = "Active",
				   submergedParameter = "Submerged",
				   chargingParameter = "Charging";

    private Animator animator;
    private LineRenderer line;
	private GameManager gameManager;

	[SerializeField] KeyCode ReelKey = KeyCode.Mouse1;
	[SerializeField] KeyCode CastKey = KeyCode.Mouse0;
	private void OnDrawGizmos()
	{
		if(!active && hook)
		{
			
            Gizmos.color = Color.cyan;
			Gizmos.DrawLine(transform.position, (Vector2)transform.position + (Vector2)hook.transform.right * 2);
		}
	}
	private void OnValidate()
	{
		// Runs in the editor on every inspector change. A zero castDirection shows the hook's right,
		// as Start uses; a set direction stays.
		if(hook && castDirection.magnitude == 0f)
			castDirection = hook.transform.right;
	}

    /// <summary>
    /// Set when a fish is hooked and cleared when any reeling game ends.
    /// </summary>
    bool blocked = false;

	private void Start()
	{
		GameObject gameController = GameObject.FindWithTag("GameController");
		if(gameController)
		{
			gameManager = gameController.GetComponent<GameManager>();
		}
		// blocked clears when any reeling game ends, whether won or lost. Removed in OnDestroy.
		ReelingGame.OnWon += Unblock;
		ReelingGame.OnLost += Unblock;
		
		if(castDirection.magnitude == 0f)
		{
			castDirection = hook.transform.right;
		}

        if (!chargeImage)
		{
			chargeImage = gameObject.GetComponentInChildren<Image>();
		}

		if(chargeImage)
		{
			chargeImage.transform.parent.gameObject.SetActive(false);
			DisplayCharge(0f);
		}
			
		animator = GetComponent<Animator>();
		line = GetComponent<LineRenderer>();
		
		// An unassigned hook falls back to any Hook found in the scene.
		if(!hook)
		{
			Hook potential = FindObjectOfType<Hook>();
			if(potential)
			{
				hook = potential;
			}
		}

		if(hook == transform)
		{
			hook = null;
		}

		// With no hook, events are never wired and Update and FixedUpdate skip all rod logic.
		if(!hook){
			return;
		}

		// submerged chooses between Falling and Submerged in FixedUpdate.
		hook.SetSubmerged += (bool s) => submerged = s;
		// On touching a fish, the hook is pulled home, the cast ends and the fish goes to
		// OnFishHooked listeners.
		hook.HookFish += (Fish f) => {
			Collect(f);
			active = false;
			OnFishHooked?.Invoke(f);
		};

        //reset rotation if parent cast object has one
        hook.transform.rotation = Quaternion.identity;

        transform.rotation = Quaternion.identity;
		line.positionCount = 0;//counteracts line positions from being saved in inspector
		line.positionCount = 2;
	}

	private void OnDestroy()
	{
		ReelingGame.OnWon -= Unblock;
		ReelingGame.OnLost -= Unblock;
	}

	void Unblock() => blocked = false;
	void Unblock(ReelingGame _) => blocked = false;

    private void Update()
    {
        // Any rod action in progress calls ReceivedInput every frame, which restarts GameManager's
        // idle timer and, outside FishCaught, sets Focused.
        if (charging||active||submerged)
            gameManager.ReceivedInput();

        // Outside Focused everything is cleared and nothing is drawn. With active false,
        // FixedUpdate then keeps the hook parked at the holder.
        if(gameManager.CurrentState != GameManager.GameState.Focused)
        {
            active = false;
            submerged = false;
            charging = false;
            currentCharge = 0f;
            currentLineLooseness = 0f;
            return;
        }
        if (!hook)
            return;
        animator.SetBool(submergedParameter, submerged);
        animator.SetBool(activeParameter, active);
        animator.SetBool(chargingParameter, charging);

        float distance = Vector2.Distance(transform.position, hook.transform.position);
        maxAcquiredDistance = distance > maxAcquiredDistance ? distance : maxAcquiredDistance;//updates maxAcquiredDistance

        // For example, distance 3 at 5 points per unit gives 15 segments and 16 positions. The
        // loop fills 0 to 14 and the last is set afterwards.
        int pointCount = Mathf.RoundToInt(distance * linePointsPerUnit);
        line.positionCount = pointCount + 1;
		
        // Sag is capped at the current distance, so a short line cannot droop further than its
        // length.
        desiredLineLooseness = Mathf.Min(desiredLineLooseness, distance);
		// The rate is lineLoosenessAdjustment.x while slackening and .y while tightening.
		currentLineLooseness = Mathf.Lerp(currentLineLooseness, desiredLineLooseness, ((currentLineLooseness < desiredLineLooseness ? lineLoosenessAdjustment.x : lineLoosenessAdjustment.y) * Time.deltaTime));

        for (int i = 0; i < pointCount; i++)
        {
            // the Mathf.Pow(...) - Mathf.Pow(...) + 1f curve is a parabola that is zero at both ends, it's used to sag the middle of the line in the y axis
            float amount = (float)i / pointCount;

			// Point 0 is at the hook. At amount 0.5 the sag term is 0.5, so the midpoint drops by
			// half of currentLineLooseness.
			line.SetPosition(i, Vector2.Lerp(hook.transform.position, transform.position, amount) + 
				Vector2.down * (-Mathf.Pow(1f - amount, 2f) - Mathf.Pow(amount, 2f) + 1f) * currentLineLooseness);
		}

		// Pins both ends exactly, including the holder end that the loop never reaches.
		line.SetPosition(0, hook.transform.position);
		line.SetPosition(line.positionCount - 1, transform.position);

		// Holding keeps charging, release this frame launches, and neither resets the charge and
		// slackens the line.
		if(Input.GetKey(CastKey))
		{
			charging = true;
		}
		else if(Input.GetKeyUp(CastKey))
		{
			Cast();
            active = true;

        }
		else
		{
		    Loosen();
		}

		// Reeling is checked separately, so it can run alongside any of the cast-key branches.
		if(Input.GetKey(ReelKey))
		{
			Reel();
		}
	}

	private void FixedUpdate()
	{
		if (!hook)
			return;
		// Charging runs per physics step, so fill speed follows fixedDeltaTime rather than frame
		// rate.
		if(charging)
			Charge();

		// A cast hook falls until it is submerged, then sinks. With no cast it is kept home.
		if(active)
		{
			if(submerged)
				Submerged();
			else
				Falling();
		}
		else
			Collect();
	}

    /// <summary>
    /// Fills currentCharge from 0 to 1 over castChargeTime seconds; with 1 s and 0.02 s steps that
    /// is 50 steps. The bar shows the value from before each step.
    /// </summary>
    private void Charge()
	{
		if(!active && caster){
			caster.SetBool("Charge",true);
		}

		// No charge builds while the hook is already out.
		if(active) return;

		DisplayCharge(currentCharge);
		currentCharge = Mathf.Min(currentCharge + Time.fixedDeltaTime / castChargeTime, 1f);
	}

	private void Cast()
	{
		if(active){
			return;
		}
        active = true;

        if(caster){
			caster.SetBool("Charge",false);
		}
		if(caster){
			caster.SetTrigger("Cast");
		}
		// The hook restarts at the holder. Its speed is also scaled by castDirection's length.
		hook.transform.localPosition = Vector2.zero;
		hook.Body.velocity = castDirection * Mathf.Lerp(castForces.x, castForces.y, currentCharge);

		charging = false;active = true;
	}

	private void Falling()
	{
		// Gravity is a fixed change per physics step, not scaled by time.
		hook.Body.velocity -= Vector2.up * gravity;
	}

	private void Submerged()
	{
		// Velocity eases toward straight down at weight speed, so the cast's sideways motion fades
		// out.
		hook.Body.velocity = Vector2.Lerp(hook.Body.velocity, Vector2.down * weight, submergedControl * Time.fixedDeltaTime);
	}

    private void Reel()
	{		
		if(!active)return;

        // The cast ends once reeling has used up the longest distance reached; for example, 4
        // units at reelSpeed 2 takes 2 s of holding.
        maxAcquiredDistance -= reelSpeed * Time.deltaTime;
		if(maxAcquiredDistance <= 0f){
			active = false;
		}

		// Adds a unit pull toward the holder, then caps the speed at reelSpeed.
		hook.Body.velocity = Vector2.ClampMagnitude(hook.Body.velocity + (Vector2)(transform.position - hook.transform.position).normalized,reelSpeed);
		desiredLineLooseness = 0f;
	}

	private void Loosen()
	{
		currentCharge = 0f;
		charging = false;
		DisplayCharge(currentCharge);
		desiredLineLooseness = lineLooseness;
	}

	/// <summary>
	/// Sets blocked only for a real fish, then parks the hook as Collect does.
	/// </summary>
	void Collect(Fish fish)
	{
		if(fish)
        {
			blocked = true;
        }
		Collect();
	}

	/// <summary>
	/// Parks the hook at the holder with zero velocity and clears submerged and the distance
	/// record. FixedUpdate calls this every step while no cast is active.
	/// </summary>
	void Collect()
	{
		submerged = false;
		maxAcquiredDistance = 0;

		hook.Body.velocity = Vector2.zero;
		hook.transform.localPosition = Vector2.zero;
	}
	private void DisplayCharge(float ratio)
	{
		if(!chargeImage)
		{
			return;
		}
		// The fill follows chargeFillCurve, linear from 0 to 1 by default. The bar's parent is
		// turned to face castDirection.
		ratio = Mathf.Clamp(ratio,0f, 1f);

		chargeImage.fillAmount = chargeFillCurve.Evaluate(ratio);
		chargeImage.type = Image.Type.Filled;
		chargeImage.transform.parent.right = castDirection;
	}
}
