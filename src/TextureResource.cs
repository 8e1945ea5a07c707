using UnityEngine;

/// <summary>
/// Texture resource; no callbacks are notified after parse.
/// </summary>
public class TextureResource : Resource
{
    public TextureResource(string name, string url)
        : base(name, url)
    {
    }

    public override bool implement()
    {
        if (base.implement())
        {
            parse(www.texture);
            return true;
        }

        return false;
    }

    public virtual void parse(Texture2D texture) { }
}
