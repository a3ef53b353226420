/*
 * Pooled hazard that reacts when the tagged player enters its trigger. It plays a sound, scales
 * the player's speed and turn damping, replaces the player's velocity with Bounce, and hands over
 * a hit animation and possibly a jump modifier. Awake caches the shared PlayerControls, the
 * transform and an Animation component, and OnSpawned resets per-spawn state so a reused instance
 * can hit again. StickToPlayer obstacles follow the player in Update until their timer runs out,
 * then spawn a disperse effect and go back to the "Obstacles" pool. The visibility callbacks
 * switch the component off while it is off-screen, which stops Update.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour
{
    /// <summary>
    /// Shared by every obstacle, looked up once by the first obstacle to wake.
    /// </summary>
    private static PlayerControls Player;
    
    /// <summary>
    /// Multiplier on the player's Speed per hit; 0.8 turns a speed of 10 into 8.
    /// </summary>
    public float SpeedChange = 0.8f;
    public float TurnSpeedChange = 0.1f;
    /// <summary>
    /// Assigned to the player's rigidbody velocity outright rather than added; a nonzero y also
    /// forces JumpStates.GoingDown and starts the tempo coroutine.
    /// </summary>
    public Vector3 Bounce = new Vector3(0, 10, 0);
    /// <summary>
    /// JumpChange and JumpChangeTime reach the player only when the player's own JumpChangeTime is
    /// zero or below, so a running modifier is not overwritten.
    /// </summary>
    public float JumpChange = 1;
    public float JumpChangeTime;
    public string HitAnimation = "Lava";
    public float HitAnimationTime;
    public bool AnimateObstacle;
    internal bool HitPlayer;
    public AudioClip HitSound;

    /// <summary>
    /// Played through AudioManager only for non-sticky obstacles; sticky ones play this object's
    /// own AudioSource instead.
    /// </summary>
    public AudioManager.Efeitos FX;

    public bool StickToPlayer;
    internal bool StuckToPlayer;
    public float StickTime;
    private float m_stickTime;

    public Transform DisperseEffect;
    public bool LookAtPlayer;
    public bool hasToLand;

    /// <summary>
    /// doRotation keeps x and z and replaces y with a random yaw.
    /// </summary>
    public Vector3 Rotation = new Vector3(270, 0, 0);
    public Vector3 Offset = new Vector3(0, 0, 0);

    private Transform pTransform;
    private Animation _anim;


    /// /////////////////////////
    // CORE METHODS
    /// /////////////////////////
    void Awake()
     {
      // Keeps the configured StickTime because Update counts StickTime down; OnSpawned restores it
      // when a pooled obstacle is reused.
      m_stickTime =  StickTime;
        
        if (!Player)
        {
            // Runs only while the static Player is unset, so later obstacles reuse the first
            // lookup.
            Player = GameObject.FindWithTag("Player").GetComponent<PlayerControls>();
        }
        
        pTransform = this.transform;
        
        // Prefers an Animation on this object, otherwise takes one from the children.
        if (pTransform.animation)
        {
            _anim = animation;
        }
        else
        {
            _anim = pTransform.GetComponentInChildren<Animation>();
        }
    }

    void OnSpawned()
    {
        // Offset is added each time the obstacle is spawned, on top of where it was spawned.
        pTransform.position += Offset;

        StuckToPlayer = false;
        HitPlayer = false;
        StickTime = m_stickTime;
        
        if (AnimateObstacle)
        {
            // Poses the object at time 0 of its clip, so a reused obstacle does not start in its
            // end-of-hit pose.
            gameObject.SampleAnimation(_anim.clip, 0);
        }
    }
    
    public void doRotation()
    {
        pTransform.eulerAngles = new Vector3(Rotation.x, Random.value * 360, Rotation.z);
    }

    void Update()
    {
        if (StickToPlayer)
        {
            // Counts down only after a hit has set StuckToPlayer.
            if (StickTime > 0 && StuckToPlayer)
            {
                // Zeroing then subtracting deltaTime leaves the timer negative, so the next frame
                // takes the release branch.
                if (Player.invencible)
                {
                    StickTime = 0;
                }
                
                StickTime -=Time.deltaTime;
                if (Player)
                {
                    // Follows the player every frame, with Offset applied relative to the player's
                    // position.
                    pTransform.position = Player.transform.position + Offset;    
                }
            }
            else if (StuckToPlayer)
            {
                StuckToPlayer = false;

                if (DisperseEffect)
                {
                    PoolManager.Pools["Efects"].Spawn(DisperseEffect, pTransform.position, Quaternion.identity);
                }
                
                // The hit reparented the obstacle under the player's parent, so it is moved back
                // under the pool before despawning.
                transform.parent = PoolManager.Pools["Obstacles"].transform;
                PoolManager.Pools["Obstacles"].Despawn(transform);
            }
        }
    }
    
    void OnTriggerEnter(Collider collision)
    {
        // HitPlayer limits each spawn to one hit; OnSpawned clears it.
        if (collision.tag == "Player" && !HitPlayer && Player && PlayerControls.player.invencible == false)
        {
            HitPlayer = true;

            if (!StickToPlayer)
            {
                AudioManager.instance.Play(FX);
            }
            else
            {
                audio.Play();
            }
            
            Player.Speed *= SpeedChange;
            Player.rigidbody.velocity = Bounce;
            Player.TurnDamping *= TurnSpeedChange;
            Player.HitAnimation = HitAnimation;
            Player.HitAnimationTime = HitAnimationTime;
            
            if (Player.JumpChangeTime <= 0)
            {
                Player.JumpChange = JumpChange;
                Player.JumpChangeTime = JumpChangeTime;
            }
   
            if (StickToPlayer)
            {
                StuckToPlayer = true;
                // Shares the player's parent; the exact position is still set each frame in
                // Update.
                pTransform.parent = Player.transform.parent;
            }
            
            if (AnimateObstacle)
            {
                // Random.Range on ints excludes 21, so the yaw falls between 160 and 200 degrees.
                _anim.transform.parent.eulerAngles = new Vector3(0, 180 + (Random.Range(-20, 21)), 0);
                _anim.Play();
            }
            
            if (Bounce.y != 0)
            {
                Player.JumpState = JumpStates.GoingDown;
                // tempo calls Player.hitTheGround after half a second.
                StartCoroutine("tempo");
            }
        }
    }
    
    /////////////////////////////
    // OPTIMIZATION METHODS
    /////////////////////////////
    void OnBecameVisible()
    {
        enabled = true;
    }

    void OnBecameInvisible()
    {
        enabled = false;
    }
    
    IEnumerator tempo()
    {
        yield return new WaitForSeconds(0.5f);

        Player.hitTheGround();
    }
}
