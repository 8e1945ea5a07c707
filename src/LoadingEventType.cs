/// <summary>
/// What LoadingPanel starts once its bar is full.
/// </summary>
public enum LoadingEventType
{
	EnterCopy,
	EnterHome,
	EnterTollgate,
	EnterArena,
	EnterEndless,
	Copy
}
