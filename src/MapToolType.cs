/// <summary>
/// After: a stage layer that scrolls after the camera at its own speed.
/// </summary>
public enum MapToolType
{
	After
}
