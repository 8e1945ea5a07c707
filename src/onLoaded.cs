/// <summary>
/// Called with a loaded asset, or with the object built from it, under the name it was asked for.
/// </summary>
public delegate void onLoaded(string name, UnityEngine.Object obj);
