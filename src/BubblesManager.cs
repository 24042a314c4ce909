/*
 * Runs a set of floating ad bubbles drawn on their own layer. StartBubbles adds that layer to the
 * camera's culling mask and spawns the first bubble. While active, each Update tries a periodic
 * spawn, handles press, drag and release, nudges bubbles when the device is shaken, and moves
 * every bubble. It then clamps bubbles to the screen, records touching pairs in collisionArray and
 * resolves them before moving icons. A bubble leaves the list when it raises EndOfbubbleEvent, and
 * bubble tags rotate through a queue that Start fills.
 */
using System;
using UnityEngine;

public class BubblesManager : MonoBehaviour
{
    /// <summary>
    /// A spawn attempt happens only on every 30th active Update.
    /// </summary>
    private const int spawnAfterTicket = 30;

    /// <summary>
    /// Also sizes collisionArray, which gets one spare row and column.
    /// </summary>
    private int maxBubbles = 4;
	public System.Collections.Generic.List<BubbleAd> bubbles;
	/// <summary>
	/// Each spawned bubble gets this layer, and it is used both for the camera culling mask and for
	/// the raycast mask.
	/// </summary>
	public int bubbleLayer = 27;
	
	public Camera bubbleCamera;
	/// <summary>
	/// True while a bubble is grabbed; bubbleHit is then that bubble.
	/// </summary>
	private bool bubbleHitted;
	private Vector2 position;
	private BubbleAd bubbleHit;

    /// <summary>
    /// Entry [a, b] marks a touching pair found this frame by list index; ResolveAllColision clears
    /// it once the pair is handled.
    /// </summary>
    private bool[,] collisionArray;

    private bool bubblesActive = false;

    private int spawnTicket = 0;
    /// <summary>
    /// Set only while the button is down and nothing is grabbed, so it ends up as the time of the
    /// frame that grabbed the bubble.
    /// </summary>
    public float touchStartTime;

    /// <summary>
    /// Half a bubble's height in world units; startPosLB and startPosRU are the screen corners
    /// inset by it, the area a bubble centre may occupy.
    /// </summary>
    private float shift;
    private Vector3 startPosLB;
    private Vector3 startPosRU;
    private Vector3 newPos;
    private Vector2 newDirection;
	
	public ICustomAdsProvider revmob;
    public ICustomAdsProvider chartboost;

    private System.Collections.Generic.Queue<string> tags;
	
	#region Shake Bubbles
	
	private bool detectAcceleration = true;
	private Vector3 deviceDeltaAcceleration;
	private Vector3 directionAcc;
	private float force;

	private Vector3 lowPassValue = Vector3.zero;

    private static float LowPassKernelWidthInSeconds = 1.0f;
	private static float AccelerometerUpdateInterval = 1.0f / 60.0f;
	/// <summary>
	/// Worked value: (1/60) / 1 ≈ 0.0167, so each sample moves the filtered value about 1.7% of the
	/// way toward the new reading.
	/// </summary>
	private static float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
	
	private Vector3 LowPassFilter(Vector3 newSample)
	{
	  lowPassValue = Vector3.Lerp(lowPassValue, newSample, LowPassFilterFactor);
	  return lowPassValue;
	}
	
	private void CalculateDeltaAcceleration()
	{
	  
	  // Subtracting the slow average leaves only sudden changes, so steady tilt gives about zero
	  // and a shake gives a large delta.
	  deviceDeltaAcceleration = Input.acceleration - LowPassFilter( Input.acceleration );
	}
	
	#endregion Shake Bubbles
	
	/// <summary>
	/// Starts the bubbles.
	/// </summary>
	public void StartBubbles()
	{
        // Masking with 0x1f keeps the shift within 0–31; layer 27 sets bit 27 and leaves the other
        // culling bits as they are.
        bubbleCamera.cullingMask |= 1 << (bubbleLayer & 0x1f);

        if (bubbles == null)
        {
            bubbles = new System.Collections.Generic.List<BubbleAd>();
		}

		// Only the first bubble is spawned here; the rest come from TrySpawnNewBubble.
		if (bubbles.Count <= 0)
		{
			SpawnNewBubble();
		}

		bubblesActive = true;
	}
	
	/// <summary>
	/// Ends the bubbles.
	/// </summary>
	public void EndBubbles()
	{
		if (bubbles != null)
		{
			for(int i = 0; i != bubbles.Count; ++i)
			{
				// Bubbles are hidden but stay in the list, so a later StartBubbles spawns nothing
				// new while any remain.
				bubbles[i].HideBubble();
			}
		}
		
		bubblesActive = false;
	}
	
	/// <summary>
	/// End of the bubble exposion.
	/// </summary>
	/// <param name='bubble'>
	/// Bubble with exposion.
	/// </param>
	private void EndOfBubble(BubbleAd bubble)
	{
        // Detaches the handler before Destroy, so this bubble cannot call back into the manager
        // again.
        bubble.EndOfbubbleEvent -= EndOfBubble;

		for(int i = 0; i != bubbles.Count; ++i)
		{
			if (bubbles[i] == bubble)
			{
				bubbles.RemoveAt(i);
				Destroy(bubble.gameObject);
				break;
			}
		}
	}

    #region Bubble Spawning

	/// <summary>
	/// Spawns the new bubble.
	/// </summary>
	private void SpawnNewBubble()
	{
        if (bubbles == null)
        {
            bubbles = new System.Collections.Generic.List<BubbleAd>();
        }

        GameObject newBubble = (GameObject)Instantiate(Resources.Load("PluginManager/Bubble"));
		BubbleAd newBubbleAd = newBubble.GetComponent<BubbleAd>();

        // Dequeue then re-enqueue rotates the tags, giving MW, KD, WN, MW, … across spawns; tags
        // must already be filled by Start.
        string bubbleTag = tags.Dequeue();
        tags.Enqueue(bubbleTag);
        newBubbleAd.Init(bubbleTag);
	    newBubbleAd.transform.parent = transform;	
		newBubbleAd.gameObject.layer = bubbleLayer;
		
		shift = newBubbleAd.renderer.bounds.size.y / 2f;



        // The screen's top-left corner in world space, moved right and down by shift so the whole
        // bubble starts inside that corner.
        Vector3 pos = new Vector3(0f, Screen.height, 0);
        pos = bubbleCamera.ScreenToWorldPoint(pos);
        pos.x += shift;
        pos.y -= shift;
        pos.z = transform.position.z;

		newBubbleAd.transform.position = pos;
		
		// Recomputes the allowed bounds from this bubble's size.
		ResetParams(newBubbleAd);
		
        newBubbleAd.transform.localScale = BubbleAd.scaleSmall;
		newBubbleAd.ShowBubble();
        newBubbleAd.EndOfbubbleEvent += EndOfBubble;

		bubbles.Add(newBubbleAd);

        // Asks the provider to prepare a custom ad for this tag unless one is already prepared;
        // with no provider assigned nothing is requested.
        if (chartboost != null && chartboost.HavePreparedCustomAd(bubbleTag) == false)
        {
            chartboost.PrepareCustomAd(bubbleTag);
        }
	}

	/// <summary>
	/// Resets the params.
	/// </summary>
	/// <param name='bubble'>
	/// Instance of the bubble.
	/// </param>
	private void ResetParams(BubbleAd bubble)
	{
		shift = bubble.renderer.bounds.size.y / 2f;
		
		startPosLB = new Vector3(0f,0f,0f);
		startPosRU = new Vector3(Screen.width, Screen.height,0f);
		
		startPosLB = bubbleCamera.ScreenToWorldPoint(startPosLB);
		startPosRU = bubbleCamera.ScreenToWorldPoint(startPosRU);

        // Created once at (maxBubbles + 1)², which is 5×5 by default; a new bool array already
        // holds false.
        if (collisionArray == null)
        {
            collisionArray = new bool[maxBubbles + 1, maxBubbles + 1];

            for (int i = 0; i != maxBubbles; ++i)
            {
                for (int j = 0; j != maxBubbles; ++j)
                {
                    collisionArray[i, j] = false;
                }
            }
        }

		// Insetting by shift makes the bounds test the centre. For example, with world x from -5
		// to 5 and shift 0.5, a centre is kept in [-4.5, 4.5].
		startPosLB.x += shift;
		startPosLB.y += shift;
		startPosLB.z = bubble.transform.position.z;
		startPosRU.x -= shift;
		startPosRU.y -= shift;
		startPosRU.z = bubble.transform.position.z;
	}

    /// <summary>
    /// Tries the spawn new bubble.
    /// </summary>
    private void TrySpawnNewBubble()
    {
        // Counts active frames and resets on each 30th, so at 60 frames per second an attempt
        // happens about every half second.
        spawnTicket++;

        if (spawnTicket % spawnAfterTicket == 0)
        {
            spawnTicket = 0;

            if (bubbles.Count >= maxBubbles)
            {
                return;
            }

            // Skips this attempt while any bubble centre lies left of startPosLB.x + 2 * shift and
            // above startPosRU.y - 2 * shift, near the spawn corner, so the new bubble does not
            // appear on top of it.
            for (int i = 0; i != bubbles.Count; ++i)
            {
                if (startPosLB.x + 2 * shift > bubbles[i].transform.position.x)
                {
                    if (startPosRU.y - 2 * shift < bubbles[i].transform.position.y)
                    {
                        return;
                    }
                }
            }

            // Reached only when under the cap and the spawn corner is clear.
            SpawnNewBubble();
        }
    }

    #endregion Bubble Spawning


    #region Unity

    private void Start()
    {
        // SpawnNewBubble takes tags from this queue, so bubbles cannot be started before this
        // Start has run.
        tags = new System.Collections.Generic.Queue<string>();
        tags.Enqueue("MW");
        tags.Enqueue("KD");
        tags.Enqueue("WN");
    }

	#region Shake Bubbles
	
	/// <summary>
	/// Shakes the bubbles.
	/// </summary>
	private void ShakeBubbles()
	{
		directionAcc = Vector3.zero;
		
		// Axis deltas under 0.3 in size are treated as noise and left at zero, each axis
		// separately.
		if (deviceDeltaAcceleration.x >= 0.3f || deviceDeltaAcceleration.x <= -0.3f)
		{
			directionAcc.x = deviceDeltaAcceleration.x;
		}
		
		if (deviceDeltaAcceleration.y >= 0.3f || deviceDeltaAcceleration.y <= -0.3f)
		{
			directionAcc.y = deviceDeltaAcceleration.y;
		}
		
		if (directionAcc == Vector3.zero)
		{
			return;
		}
		
		// Example: delta (0.5, 0.4) has magnitude ≈ 0.64, giving force ≈ 0.34, which is capped to
		// 0.2. Delta (0.35, 0.1) keeps only x, giving force 0.05.
		force = directionAcc.magnitude - 0.3f;
		if (force > 0.2f)
		{
			force = 0.2f;
		}
		
		if (force < 0)
		{
			force = 0.01f;
		}
		
		directionAcc = directionAcc.normalized;
		
		for (int i = 0; i != bubbles.Count; ++i)
		{
			if (bubbles[i].IsFollow == false)
			{
				// Grabbed bubbles are skipped. The others get the mean of their speed and the
				// force, steered by adding the shake direction to their own.
				bubbles[i].BubbleBounce((bubbles[i].Speed + force)/2, (bubbles[i].Direction + directionAcc).normalized);
			}
		}
	}
	
	#endregion Shake Bubbles
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		if (!bubblesActive)
		{
			return;
		}
		
		TrySpawnNewBubble();
		
		GetInput();
		
		if (detectAcceleration)
		{
			CalculateDeltaAcceleration();
			ShakeBubbles();
		}
		
		// All bubbles move and their pairs are recorded first; pairs are resolved only after every
		// bubble has moved, and icons and last positions are saved once positions are final.
		for(int i = 0; i != bubbles.Count; ++i)
		{
			bubbles[i].Move();
			CheckBubbleCollision(bubbles[i], i);
		}
		
		ResolveAllColision();
		
		for(int i = 0; i != bubbles.Count; ++i)
		{
			bubbles[i].MoveIcon();
			bubbles[i].SaveLastPosition();
		}
	}

    #endregion Unity

	/// <summary>
	/// Checks the bubble collision.
	/// </summary>
	/// <param name='bubble'>
	/// Bubble to check.
	/// </param>
	private void CheckBubbleCollision(BubbleAd bubble, int bubbleNumber)
	{
		// A bubble that is neither held nor moving skips its own checks, but it can still be found
		// as the partner of a moving one.
		if (!bubble.IsFollow && !bubble.IsBubbleMoving())
		{
			return;	
		}
		
		WallCollision(bubble);
		
		for(int i = 0; i != bubbles.Count; ++i)
		{
			if (bubbles[i] == bubble)
			{
				continue;
			}
			
			// Centres closer than one bubble width touch, which equals the sum of both radii for
			// equal-sized bubbles.
			if (Vector3.Distance(bubbles[i].transform.position,bubble.transform.position) < bubble.renderer.bounds.size.x)
			{
				// Skips marking the pair if the other bubble has already marked it, so each pair
				// is resolved once.
				if (collisionArray[i, bubbleNumber] == false)
				{
					collisionArray[bubbleNumber, i] = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Walls the collision.
	/// </summary>
	/// <param name='bubble'>
	/// Bubble to check.
	/// </param>
	private void WallCollision(BubbleAd bubble)
	{
       
        // Starts at (1, 1); an axis turns -1 when the bubble was pushed back onto a wall on that
        // axis, and the result is passed to Bounce.
        newDirection = Vector3.one;

        if (startPosLB.x > bubble.transform.position.x)
        {
            newPos = bubble.transform.position;
            newPos.x = startPosLB.x;

            bubble.transform.position = newPos;
            bubble.HaveWallCollision = true;
            newDirection.x = -1;
        }

        if (startPosLB.y > bubble.transform.position.y)
        {
            newPos = bubble.transform.position;
            newPos.y = startPosLB.y;

            bubble.transform.position = newPos;
            bubble.HaveWallCollision = true;
            newDirection.y = -1;
        }

        if (startPosRU.x < bubble.transform.position.x)
        {
            newPos = bubble.transform.position;
            newPos.x = startPosRU.x;


            bubble.transform.position = newPos;
            bubble.HaveWallCollision = true;
            newDirection.x = -1;
        }

        if (startPosRU.y < bubble.transform.position.y)
        {
            newPos = bubble.transform.position;
            newPos.y = startPosRU.y;


            bubble.transform.position = newPos;
            bubble.HaveWallCollision = true;
            newDirection.y = -1;
        }

        // A held bubble is clamped but not bounced.
        if (!bubble.IsFollow)
        {
            bubble.Bounce(newDirection);
        }
		
	}
	
    /// <summary>
    /// Resolves all colision.
    /// </summary>
	private void ResolveAllColision()
	{
		// For each marked pair, j is placed exactly one width from i along the line of centres if
		// j is free (not held and not on a wall); otherwise i is moved if it is free. Both then
		// bounce.
		for (int i = 0; i != bubbles.Count; ++i)
		{
			for (int j = 0; j != bubbles.Count; ++j)
			{
				if (collisionArray[i,j])
				{
					collisionArray[i,j] = false;
					
					Vector3 direction = bubbles[j].transform.position - bubbles[i].transform.position;
					direction = direction.normalized;
					
					if (!bubbles[j].IsFollow && !bubbles[j].HaveWallCollision)
					{
						bubbles[j].transform.position = bubbles[i].transform.position + direction * bubbles[j].renderer.bounds.size.x;
					}
					else
					{
						if (!bubbles[i].IsFollow && !bubbles[i].HaveWallCollision)
						{
							bubbles[i].transform.position = bubbles[j].transform.position - direction * bubbles[i].renderer.bounds.size.x;
						}
					}
					
					Vector3 nextDirection = Vector3.zero;
					
					// j's direction has its part along the line between the centres reversed. The
					// slopes k1 (that line) and k2 (its normal) need both axes non-zero; on an axis
					// j leaves along that line.
					if (direction.x != 0f && direction.y != 0f)
					{
						float k1 = direction.y/direction.x;
						float k2 = -1/k1;
						
						// Example: direction (0.6, 0.8) gives k1 = 4/3 and k2 = -3/4. For j moving
						// (1, 0): ax = -0.75, x ≈ -0.36, y ≈ -0.48, so nextDirection ≈ (0.28,
						// -0.96).
						float ax = (-bubbles[j].Direction.y + (k2 * bubbles[j].Direction.x));
						float x = ax/(k1-k2);
						float y = k1 * x;
						
						nextDirection.x = 2 * x + bubbles[j].Direction.x;
						nextDirection.y = 2 * y + bubbles[j].Direction.y;
					}
					else
					{
						nextDirection = direction;
					}
					
					// Both bubbles leave with the mean of their two speeds.
					float speed = (bubbles[j].Speed + bubbles[i].Speed)/2;
					
					if (!bubbles[j].HaveWallCollision)
					{
						bubbles[j].BubbleBounce(speed, nextDirection);
					}
					else
					{
						// A bubble on a wall keeps its own direction rather than taking the
						// computed one.
						bubbles[j].BubbleBounce(speed, bubbles[j].Direction);
					}
					
					// i is sent the opposite way, away from j.
					direction.x *= -1;
					direction.y *= -1;
					
					if (!bubbles[i].HaveWallCollision)
					{
						bubbles[i].BubbleBounce(speed, direction);
					}
					else
					{
						bubbles[i].BubbleBounce(speed, bubbles[i].Direction);
					}
				}
			}
		}
	}


	#region Mouse Handle
	
	/// <summary>
	/// Gets the input.
	/// </summary>
	private void GetInput()
	{
		// The raycast repeats each frame while the button is held with nothing grabbed, so sliding
		// onto a bubble grabs it.
		if (Input.GetMouseButton(0) && !bubbleHitted)
		{
            touchStartTime = Time.time;
            CreateRayCastOnBubbles();			
		}
		
		else if (Input.GetMouseButtonUp(0) && bubbleHitted)
		{
			bubbleHitted = false;
			
			Vector3 mousePosition = GetMousePosition();
			mousePosition.z = bubbleHit.transform.position.z;
			
            // Releasing within the bubble's radius drops it there, and it counts as a click only
            // if it was grabbed less than 0.5 s earlier.
            if (Vector3.Distance(mousePosition, bubbleHit.transform.position) <= (bubbleHit.renderer.bounds.size.x / 2))
			{
				bubbleHit.IsFollow = false;
                if (Time.time - touchStartTime < 0.5f)
                {
				    bubbleHit.ClickBubble();
                }
			}
			else
			{
				// Releasing off the bubble lets it carry on moving.
				bubbleHit.IsFollow = false;
				bubbleHit.ContinueMoving();
			}
		}
		
		else if (bubbleHitted)
		{
			// While held, the bubble follows the pointer at its own depth.
			Vector3 mousePosition = GetMousePosition();
			mousePosition.z = bubbleHit.transform.position.z;
			
			bubbleHit.Follow(mousePosition);
		}
	}

	/// <summary>
	/// Creates the ray cast on bubbles.
	/// </summary>
	private void CreateRayCastOnBubbles()
	{
		RaycastHit hit = new RaycastHit();
    	Ray ray = new Ray();
    	position = GetScreenMousePosition();
    	ray = bubbleCamera.ScreenPointToRay(new Vector3(position.x, position.y, 0));
    	
    	// The ray only hits colliders on the bubble layer within the camera's far distance.
    	if (!bubbleHitted && Physics.Raycast(ray,out hit , bubbleCamera.far,1 << bubbleLayer))
    	{				
			bubbleHit = hit.collider.gameObject.GetComponent<BubbleAd>();
											
			bubbleHitted = true;
			bubbleHit.IsFollow = true;
			bubbleHit.Follow(GetMousePosition());
		}
	}
	
	/// <summary>
	/// Gets the screen mouse position.
	/// </summary>
	/// <returns>
	/// The screen mouse position.
	/// </returns>
	private Vector2 GetScreenMousePosition ()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				// On mobile the first touch is used; with no touch the mouse position is returned.
				return new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);
			}
		}
		return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}
	
	/// <summary>
	/// Gets the mouse position.
	/// </summary>
	/// <returns>
	/// The mouse position.
	/// </returns>
	private Vector3 GetMousePosition ()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				// The point is placed 100 units in front of the camera; GetInput then replaces its
				// z with the bubble's.
				return bubbleCamera.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 100));
			}
		}
		return bubbleCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
	}
	
	#endregion Mouse Hadle
}
