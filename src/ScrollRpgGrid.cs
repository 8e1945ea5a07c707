/// <summary>
/// The size of a stage's tile map, in tiles.
/// </summary>
public class ScrollRpgGrid
{
	public int col;
	public int row;
}
