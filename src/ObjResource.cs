/*
 * Loads an asset bundle. The constructor builds the URL through the base Resource and starts the
 * download at once. When implement runs on a loaded resource without an error, the bundle goes to
 * parse and each registered callback receives the bundle's main asset. clean unloads the bundle
 * with false, so objects already taken from it stay alive.
 */
using UnityEngine;
using Schemas;

public class ObjResource : Resource
{
    protected int version;
    public bool needUnload;

    public ObjResource(string name, string url, int version = 1, bool needUnload = true) : base(name, url)
    {
        this.needUnload = needUnload;
        load();
    }

    protected override WWW getWWW()
    {
        return new WWW(url);
    }

    public override bool implement()
    {
        if (base.implement())
        {
            // On error, parse and the callbacks are skipped, yet the callback list is still
            // cleared and true is returned.
            if(www.error==null)
            {
                parse(www.assetBundle);

                foreach (onLoaded cb in onLoadeds)
                {
                    notifyLoaded(cb);
                }
            }

            onLoadeds.Clear();

            return true;
        }

        return false;
    }

    public virtual void parse(AssetBundle assetBundle) { }

    public override void notifyLoaded(onLoaded cb)
    {
        cb(name, www.assetBundle.mainAsset);
    }

    public override void clean()
    {
        if (www != null && www.assetBundle != null)
        {
            www.assetBundle.Unload(false);
        }
    }

}
