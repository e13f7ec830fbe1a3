/// <summary>Whether a game is played as a match against others or alone.</summary>
public enum Multiplayer
{
	Disabled,
	Enabled
}
