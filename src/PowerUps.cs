/// <summary>
/// The held power-up; a downward swipe calls the matching GameController activation.
/// </summary>
public enum PowerUps
{
	None,
	JetPack,
	Invencible,
	Turbo,
	Magnet
}
