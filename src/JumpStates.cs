/// <summary>
/// Set by PlayerControls: Jump sets Jumping from the ground and DoubleJumping once in the air, and
/// hitTheGround sets Grounded.
/// </summary>
public enum JumpStates
{
	Grounded,
	Jumping,
	DoubleJumping,
	GoingDown
}
