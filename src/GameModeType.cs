/// <summary>
/// The three modes of ModePanel: the copies of a chapter, endless waves and the arena.
/// </summary>
public enum GameModeType
{
	Challege,
	Endless,
	Vs
}
