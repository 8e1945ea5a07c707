/// <summary>
/// When a monster entry of a map appears: at once, when hero 1 enters its area, or after the batch
/// before it has thinned.
/// </summary>
public enum AppearMode
{
	AtOnce,
	InRange,
	OneByOne
}
