/// <summary>
/// P1 is one player (and the first hero), P2 two players together (and the second hero), vs the
/// two-player arena.
/// </summary>
public enum GamePlayerType
{
	P1,
	P2,
	vs
}
