/// <summary>
/// PlayerControls casts the saved SelectedChar int to this enum, so the values 0 to 3 follow this
/// order.
/// </summary>
public enum Chars
{
	Classic,
	Astro,
	Girl,
	Santa
}
