/*
 * Player car controller. Each physics step eases CurrentSpeed toward the speed cap, eases the
 * rigidbody's velocity and tilt toward a steering velocity set by input events, and clamps the
 * position to the road. Hitting an AI car saves the cap, limits speed to that car's speed, sorts
 * the hit as front or side, raises CarCollisionEnter and costs lives; the saved cap returns when
 * that collider leaves or that car explodes. Game over kills the car. Restart kills it and, two
 * seconds later, revives it with a blinking spell during which player collisions with the AI car
 * and obstacle layers are ignored.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class UserCar : StoringMonoBehaviour
{
    public enum CollisionType
    {
        Side,
        Front
    }

    #region Singleton

    private static UserCar instance;

    /// <summary>
    /// Looked up with FindObjectOfType and cached once found; null while no UserCar exists in the
    /// scene.
    /// </summary>
    public static UserCar Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof (UserCar)) as UserCar;
            }

            return instance;
        }
    }

    #endregion

    public event Action<Collision, CollisionType> CarCollisionEnter;
    public event Action<Collision> CarCollisionExit;
    public event Action CarExplosion;

    #region Inspector values

    public float turningSpeedModifier = 35f;
    public float turningGraphicsModifier = 20f;

    #endregion

    #region Private fields

    private float maxCarSpeed = 35f;

    private float minCarTurningSpeed = 2f;
    private float carAccelerationY = 0.7f;
    private float carAccelerationX = 30;
    private float carSpeedModifierY = 1f;
    private float baseTurningSpeed = 60f;
    private float baseMaxCarSpeed;

    private Renderer modelRenderer;
    private Explosion explosion;

    private Collider currentCollision;
    private AICar currentAICarCollision;
    private CapsuleCollider capsuleCollider;
    private float farPointSqrMagnitude;

    private int playerLayer;
    private int aiCarLayer;
    private int obstacleLayer;
    private int powerupLayer;

    private float invulnerabilityDuration = 2f;

    #endregion

    #region Public properties

    public Vector2 Size { get; private set; }
    public float CurrentSpeed { get; private set; }

    public float TurnCenter
    {
        get { return capsuleCollider != null ? capsuleCollider.center.y : 0; }

        // Moves the capsule centre's y, then puts the model at the capsule centre's x and y while
        // keeping the model's own local z.
        set
        {
            if (capsuleCollider != null)
            {
                var capsuleCenter = capsuleCollider.center;
                capsuleCenter.y = value;
                capsuleCollider.center = capsuleCenter;
                capsuleCenter.z = modelRenderer.transform.localPosition.z;
                modelRenderer.transform.localPosition = capsuleCenter;
            }
        }
    }

    public Vector3 Center
    {
        get { return transform.position + capsuleCollider.center; }
    }

    /// <summary>
    /// During a collision this reads and writes the saved pre-collision cap, so a boost set mid-hit
    /// takes effect once the hit ends. Writes are ignored while the car is dead.
    /// </summary>
    public float MaxSpeed
    {
        get
        {
            if (currentCollision == null)
            {
                return maxCarSpeed;
            }
            else
            {
                return carSpeedBeforeCollision;
            }
        }
        set
        {
            if (!IsAlive) return;

            if (currentCollision == null)
            {
                maxCarSpeed = value;
            }
            else
            {
                carSpeedBeforeCollision = value;
            }
        }
    }

    public float BaseMaxSpeed
    {
        get { return baseMaxCarSpeed; }
        // Only ever raises the cap: with MaxSpeed 35, setting 45 lifts it to 45, while setting 30
        // leaves it at 35.
        set
        {
            baseMaxCarSpeed = value;
            if (MaxSpeed < value)
            {
                MaxSpeed = value;
            }
        }
    }

    public float MaxBoostSpeed { get; set; }
    public Renderer Model { get { return modelRenderer; } }
    public bool IsAlive { get; private set; }

    public bool IsBoosting
    {
        // An exact float comparison of the two caps.
        get { return MaxSpeed == MaxBoostSpeed; }
    }

    #endregion

    protected override void Awake()
    {
        base.Awake();

        IsAlive = true;

        // Mesh bounds are in the mesh's local space.
        Size = GetComponentInChildren<MeshFilter>().sharedMesh.bounds.size;
        modelRenderer = GetComponentInChildren<Renderer>();

        // Everything below assumes the collider is a CapsuleCollider.
        capsuleCollider = collider as CapsuleCollider;
        CurrentSpeed = 0;

        // zPivot is the distance from the capsule centre to a hemisphere centre; adding the radius
        // gives the squared distance to a rim point level with that hemisphere centre. Example:
        // height 4 and radius 1 give zPivot 1 and a value of 2.
        float zPivot = ((capsuleCollider.height/2) - capsuleCollider.radius);
        farPointSqrMagnitude = capsuleCollider.radius*capsuleCollider.radius + zPivot*zPivot;

        explosion = GetComponentInChildren<Explosion>();

        // Set here rather than in Start, since OnLevelWasLoaded runs before Start.
        playerLayer = LayerMask.NameToLayer("Player");
        obstacleLayer = LayerMask.NameToLayer("Obstacles");
        aiCarLayer = LayerMask.NameToLayer("AICar");
        powerupLayer = LayerMask.NameToLayer("Powerup");
    }

    private void Start()
    {
        // Lifts the starting cap from 35 to 45 through the setter.
        BaseMaxSpeed = 45;

        PlayerInput.Instance.SteerInputRegistered += Instance_SteerInputRegistered;
        LevelManager.Instance.GameOver += HandleGameOver;
        LevelManager.Instance.GameRestart += HandleGameRestart;
    }

    private void FixedUpdate()
    {
        ChangeSpeed();
        Steer();
        // Runs after speed and steering, so the road clamp has the last word on position each
        // step.
        transform.position = Road.Instance.ClampToRoad(transform.position, Size);
    }

    private void OnLevelWasLoaded(int level)
    {
        // Turns collisions between the player and the AI car and obstacle layers back on.
        ChangeIgnoreLayerCollisionState(false);
    }

    #region Collisions

    #region Events

    private void OnCollisionEnter(Collision collision)
    {
        if (!IsAlive) return;

        // Only one collision is tracked at a time; contacts made while one is active are ignored.
        if (currentCollision == null)
        {
            var aiCar = collision.gameObject.GetComponent<AICar>();

            if (aiCar != null)
            {
                currentAICarCollision = aiCar;
                aiCar.CarExploded += HandleAiCarCarExploded;

                currentCollision = collision.collider;
                // ResetCarAfterCollision restores this saved cap.
                carSpeedBeforeCollision = maxCarSpeed;

                var type = CollisionType.Front;
                maxCarSpeed = aiCar.Speed;

                if (collision.contacts.Length > 0)
                {
                    var sqrDistance =
                        (transform.position + capsuleCollider.center - collision.contacts[0].point).sqrMagnitude;

                    // Counts as a front hit when the first contact lies farther from the capsule
                    // centre than farPointSqrMagnitude (3.24 against 2, say) and above it on y;
                    // speed then snaps to the AI car's. Otherwise it is a side hit, and the ease
                    // rate rises from 0.7 to 5 so speed drops to the new cap faster. With no
                    // contacts the hit counts as front without the snap.
                    if (farPointSqrMagnitude < sqrDistance &&
                        transform.position.y + capsuleCollider.center.y < collision.contacts[0].point.y)
                    {
                        CurrentSpeed = aiCar.Speed;
                    }
                    else
                    {
                        carAccelerationY = afterSideCollisionDeacceleration;
                        type = CollisionType.Side;
                    }
                }

                OnCarCollisionEnter(collision, type);
                ApplyCollisionEffects(aiCar);
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (!IsAlive) return;

        // Only the tracked collider ends the collision.
        if (currentCollision == collision.collider)
        {
            if (currentAICarCollision != null)
            {
                currentAICarCollision.CarExploded -= HandleAiCarCarExploded;
            }

            ResetCarAfterCollision();
            OnCarCollisionExit(collision);
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == powerupLayer)
        {
            var powerup = collider.gameObject.GetComponent<Powerup>();

            // Only ammo powerups are handled here; other types are left alone.
            if (powerup != null && powerup.type == PowerupType.Ammo)
            {
                powerup.Despawn();
                Weapon.Instance.BulletLimit += Weapon.Instance.powerupBonus;
                AudioManager.Instance.Play(Sound.Pickup);
            }
        }
    }

    #endregion

    private void ChangeIgnoreLayerCollisionState(bool state)
    {
        // Physics.IgnoreLayerCollision is global, so it affects every object on those layers.
        Physics.IgnoreLayerCollision(playerLayer, aiCarLayer, state);
        Physics.IgnoreLayerCollision(playerLayer, obstacleLayer, state);
    }

    private void HandleAiCarCarExploded(AICar aiCar)
    {
        aiCar.CarExploded -= HandleAiCarCarExploded;

        ResetCarAfterCollision();
        // Exit is raised with a null collision here, so CarCollisionExit listeners must accept
        // null.
        OnCarCollisionExit(null);
    }

    private void ResetCarAfterCollision()
    {
        // Restores the cap saved on entry and the normal ease rate.
        maxCarSpeed = carSpeedBeforeCollision;
        carAccelerationY = carAccelerationYBeforeCollision;
        currentCollision = null;
    }

    #endregion

    #region Invulnerability

    private void HandleGameOver()
    {
        explosion.Explode();
        Model.GetComponent<exSprite>().color = Color.black;
        Kill();
    }

    private void HandleGameRestart()
    {
        HandleGameOver();

        StartCoroutine("WaitAndRestart");
    }

    private IEnumerator WaitAndRestart()
    {
        yield return new WaitForSeconds(2f);
        explosion.Stop();

        // IsAlive must be true before MaxSpeed is set, because the setter ignores writes while the
        // car is dead.
        IsAlive = true;
        MaxSpeed = BaseMaxSpeed;

        Color color = Color.white;
        var sprite = Model.GetComponent<exSprite>();
        sprite.color = color;

        var position = transform.position;
        position.x = 0;
        transform.position = position;

        // The car is invulnerable from here until the blinking ends.
        ChangeIgnoreLayerCollisionState(true);
        LevelManager.Instance.ResetLives();

        float elapsedInvulTime = invulnerabilityDuration;

        int destination = 0;
        while (elapsedInvulTime > 0)
        {
            color.a = Mathf.Lerp(color.a, destination, Time.deltaTime*10f);
            sprite.color = color;

            elapsedInvulTime -= Time.deltaTime;

            // Alpha eases toward 0 or 1 at ten times deltaTime; within 0.05 of it the target
            // flips, 0 to 1 and 1 to 0. This repeats for invulnerabilityDuration seconds.
            if (Mathf.Abs(destination - color.a) < 0.05f) destination = ++destination%2;

            yield return 0;
        }

        sprite.color = Color.white;
        ChangeIgnoreLayerCollisionState(false);
    }

    #endregion

    public void Boost(bool state)
    {
        if (state)
        {
            MaxSpeed = MaxBoostSpeed;
        }
        else
        {
            MaxSpeed = BaseMaxSpeed;
        }
    }

    private void ApplyCollisionEffects(AICar aiCar)
    {
        LevelManager.Instance.DecreaseLife(aiCar.healthDamage);
    }

    #region Speeding

    private float carSpeedBeforeCollision = 60f;
    private float carAccelerationYBeforeCollision = 0.7f;
    private float afterSideCollisionDeacceleration = 5f;

    private void ChangeSpeed()
    {
        ApplySpeedPenalties();
        // Example: from 0 toward 45, with deltaTime 0.02 and rate 0.7, the first step gives 0.63;
        // off the road the target is 45 times 0.65, which is 29.25.
        CurrentSpeed = Mathf.Lerp(CurrentSpeed, maxCarSpeed*carSpeedModifierY, Time.deltaTime*carAccelerationY);
    }

    private float speedPenalty = 0.65f;

    private void ApplySpeedPenalties()
    {
        if (!Road.Instance.IsOnRoad(transform.position, Size))
        {
            carSpeedModifierY = speedPenalty;
        }
        else
        {
            carSpeedModifierY = 1f;
        }
    }

    #endregion

    #region Steering

    private Vector3 carVelocity = Vector3.zero;

    private void Steer()
    {
        if (!IsAlive) return;

        // The ease rate is deltaTime times 30, so 0.6 per 0.02 s step. Yaw is x over 15 degrees
        // and roll is minus x over turningGraphicsModifier, so x 15 gives 1 and -0.75 degrees.
        rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, carVelocity, Time.deltaTime*carAccelerationX);
        rigidbody.rotation = Quaternion.Lerp(rigidbody.rotation,
                                             Quaternion.Euler(Vector3.up*carVelocity.x/15 -
                                                              Vector3.forward*carVelocity.x/turningGraphicsModifier),
                                             Time.deltaTime*carAccelerationX);
    }

    #endregion

    #region Kill/revival mechanism

    public void Kill()
    {
        IsAlive = false;
        // Speed then eases toward 0 through ChangeSpeed.
        maxCarSpeed = 0;

        // Cleared so later contacts are not taken as the old one, and that car's explosion no
        // longer restores the cap; the side-hit ease rate goes back too.
        if (currentCollision != null)
        {
            currentAICarCollision.CarExploded -= HandleAiCarCarExploded;
        }
        carAccelerationY = carAccelerationYBeforeCollision;
        currentCollision = null;
        OnCarCollisionExit(null);

        OnCarExplosion();
    }

    #endregion

    private void Instance_SteerInputRegistered(float steerValue)
    {
        // Skipped when the cap is 0, which avoids dividing by zero; carVelocity then keeps its
        // last value.
        if (MaxSpeed != 0)
        {
            // Mathf.Clamp(CurrentSpeed, 2, CurrentSpeed) gives at least 2. Example: steer 1, speed
            // 45 and cap 45 give 45/45 times Clamp(0.5625, 1, 5), which is 1, times 35, for 35; at
            // speed 0 the result is about 1.56.
            carVelocity.x = steerValue*(Mathf.Clamp(CurrentSpeed, minCarTurningSpeed, CurrentSpeed))/
                            MaxSpeed*(Mathf.Clamp((MaxSpeed/baseTurningSpeed)*0.75f, 1f, 5f))*turningSpeedModifier;
        }
    }

    #region Events

    private void OnCarCollisionEnter(Collision collision, CollisionType type)
    {
        if (CarCollisionEnter != null)
        {
            CarCollisionEnter(collision, type);
        }
    }

    private void OnCarCollisionExit(Collision collision)
    {
        if (CarCollisionExit != null)
        {
            CarCollisionExit(collision);
        }
    }

    private void OnCarExplosion()
    {
        if (CarExplosion != null)
        {
            CarExplosion();
        }
    }

    #endregion
}
