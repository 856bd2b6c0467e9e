/// <summary>
/// Languages the game is translated into. The numeric values are sprite-frame indices (title,
/// flags, tutorial and HUD labels), so the order must match the sprite sheets and stay 0..4.
/// </summary>
public enum Language
{
	English,
	French,
	Spanish,
	Japanese,
	Russian
}
