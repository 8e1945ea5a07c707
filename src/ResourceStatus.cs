/// <summary>
/// The life of a packaged resource: made, requested, loaded (or failed), handed on.
/// </summary>
public enum ResourceStatus
{
	RS_INIT,
	RS_LOADING,
	RS_LOADED,
	RS_FINI
}
