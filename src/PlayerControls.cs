/*
 * Drives the runner. Awake registers it as the static player and reads the character, the control
 * scheme and the sensitivity. Start finds GameController and the tagged PlatformCreator, so both
 * must exist. Each frame outside pause and game over raises speed, adds distance and moves every
 * Platform-tagged object back. It then reads touches, steers, and applies the jetpack, the magnet,
 * the achievement flags and the fall check. Jumps and power-ups come only from swipes.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
	public static PlayerControls player;
	internal Chars selectedChar;
	public float Speed = 12;
	public float MaxSpeed = 15;
	public float Acceleration = 1;
	public float TurboSpeed = 1.5f;
	public float TurnSpeed = 10;
	public float TurnDamping = 1;
	public float TurnRecovery = 0.5f;
	public float JumpSpeed = 8;
	internal float JumpChange = 1;
	internal float JumpChangeTime;
	internal JumpStates JumpState;
	internal string HitAnimation;
	internal float HitAnimationTime;
	public string RunAnimation = "Run";
	public bool grounded;
	internal PowerUps temPower;
	internal bool jetpack;
	internal bool invencible;
	internal bool turbo;
	internal bool magnet;
	internal bool powerUpEnding;
	internal bool slowAchiv;
	internal bool fastAchiv;
	internal bool didIAchiv;
	internal bool highAchiv;
	public float SlowSpeed = 3;
	public float FastSpeed = 20;
	public float HighHeight = 7;
	public float FallHeight = -10;
	public float MagnetRange = 10;
	public float MagnetPull = 30;
	public float SwipeLength = 50;
	public AudioClip CoinSound;
	internal float sense;
	/// <summary>
	/// 0 is tilt, 1 is on-screen arrows, any other value is the Horizontal axis.
	/// </summary>
	private int _control;
	private Vector2 _swipeStart;
	private GameController _gc;
	private PlatformCreator _pc;

	void Awake()
	{
		player = this;
		selectedChar = (Chars)PlayerPrefs.GetInt("SelectedChar");
		_control = PlayerPrefs.GetInt("Control", 0);
		// Steering is tilt × sense / 40, so the default 40 uses the tilt as it is and 80 doubles
		// it.
		sense = PlayerPrefs.GetFloat("Sense", 40);
	}

	void Start()
	{
		_gc = GameObject.Find("GameController").GetComponent<GameController>();
		_pc = GameObject.FindWithTag("PlatformCreator").GetComponent<PlatformCreator>();
	}

	public void ChangeControl(int control)
	{
		_control = control;
	}

	void Update()
	{
		if (_gc.gameOver || _gc.Paused)
			return;
		float dt = Time.deltaTime;

		// E.g. from 12 to MaxSpeed 15 at 1 per second takes three seconds.
		Speed = Mathf.MoveTowards(Speed, MaxSpeed, Acceleration * dt);
		// Turbo at 15 gives 22.5, past FastSpeed 20.
		float run = turbo ? Speed * TurboSpeed : Speed;
		_gc.TotalDistance += run * dt;
		// The player stays at the creator's depth and the track comes to it.
		foreach (GameObject p in GameObject.FindGameObjectsWithTag("Platform"))
		{
			p.transform.Translate(Vector3.back * run * dt, Space.World);
		}

		// Damping below 1 climbs back at TurnRecovery per second; e.g. 0.5 takes one second.
		if (TurnDamping < 1)
			TurnDamping = Mathf.Min(1, TurnDamping + TurnRecovery * dt);
		if (JumpChangeTime > 0)
		{
			JumpChangeTime -= dt;
			if (JumpChangeTime <= 0)
				JumpChange = 1;
		}

		float arrow = 0;
		foreach (Touch t in Input.touches)
		{
			// Under the arrow scheme, touches in the bottom third and outer quarters steer and
			// never count as swipes. There is only one swipe start, so overlapping swipes share
			// it.
			if (_control == 1 && t.position.y < Screen.height / 3 && (t.position.x < Screen.width / 4 || t.position.x > Screen.width * 3 / 4))
				arrow = t.position.x < Screen.width / 2 ? -1 : 1;
			else if (t.phase == TouchPhase.Began)
				_swipeStart = t.position;
			else if (t.phase == TouchPhase.Ended)
				Swipe(t.position.y - _swipeStart.y);
		}

		float turn = 0;
		// During a hit animation steering is zero.
		if (HitAnimationTime > 0)
		{
			HitAnimationTime -= dt;
			animation.Play(HitAnimation);
		}
		else
		{
			animation.Play(RunAnimation);
			if (_control == 0)
				turn = Input.acceleration.x * sense / 40f;
			else if (_control == 1)
				turn = arrow;
			else
				turn = Input.GetAxis("Horizontal");
		}
		// E.g. full steering of 1 moves 10 units a second sideways at damping 1.
		transform.position += Vector3.right * turn * TurnSpeed * TurnDamping * dt;

		if (jetpack)
		{
			// The jetpack pins height to the creator's y plus JetpackOffset and clears velocity
			// every frame.
			transform.position = new Vector3(transform.position.x, _pc.transform.position.y + _pc.JetpackOffset, transform.position.z);
			rigidbody.velocity = Vector3.zero;
		}
		if (magnet)
		{
			foreach (Object o in FindObjectsOfType(typeof(Gem)))
			{
				Transform gem = ((Gem)o).transform;
				// Gems within MagnetRange slide toward the player at MagnetPull units a second.
				if (Vector3.Distance(gem.position, transform.position) < MagnetRange)
					gem.position = Vector3.MoveTowards(gem.position, transform.position, MagnetPull * dt);
			}
		}

		if (Speed < SlowSpeed)
			slowAchiv = true;
		if (run >= FastSpeed)
			fastAchiv = true;
		if (transform.position.y > HighHeight)
			highAchiv = true;

		if (transform.position.y < FallHeight)
			_gc.EndLevel();
	}

	private void Swipe(float length)
	{
		// Length is end y minus start y: above 50 jumps, below -50 uses the power-up, and anything
		// between does nothing.
		if (length > SwipeLength)
			Jump();
		else if (length < -SwipeLength)
			OnPowerUp();
	}

	private void Jump()
	{
		// One jump from the ground and one in the air; a third swipe is ignored.
		if (grounded)
			JumpState = JumpStates.Jumping;
		else if (JumpState != JumpStates.DoubleJumping)
			JumpState = JumpStates.DoubleJumping;
		else
			return;
		// Replaces the whole velocity, so sideways and forward components become zero.
		rigidbody.velocity = new Vector3(0, JumpSpeed * JumpChange, 0);
	}

	private void OnPowerUp()
	{
		// None matches no case and does nothing.
		switch (temPower)
		{
			case PowerUps.JetPack:
				_gc.ActivaJet();
				break;
			case PowerUps.Invencible:
				_gc.ActivaInvenci();
				break;
			case PowerUps.Turbo:
				_gc.ActivaTurbo();
				break;
			case PowerUps.Magnet:
				_gc.ActivaMagnet();
				break;
		}
	}

	public void hitTheGround()
	{
		JumpState = JumpStates.Grounded;
	}

	public void PlayCoin()
	{
		audio.PlayOneShot(CoinSound);
	}
}
