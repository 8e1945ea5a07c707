using UnityEngine;

public class OggResource : Resource
{
    protected bool threeD;

    /// <summary>
    /// Uses the base constructor with no arguments, so it sets its own fields. status must be
    /// RS_INIT before load(), or no request is started.
    /// </summary>
    public OggResource(string name, string url, bool threeD = false)
    {
        this.threeD = threeD;
        this.name = name;
        this.url = ResourceLoader.getRawBasePath() + "/" + url;
        status = ResourceStatus.RS_INIT;
        load();
    }

    public override bool implement()
    {
        if (base.implement())
        {
            parse(www.GetAudioClip(threeD));

            foreach (onLoaded cb in onLoadeds)
            {
                notifyLoaded(cb);
            }

            onLoadeds.Clear();

            return true;
        }

        return false;
    }

    public virtual void parse(AudioClip audio) { }

    public override void notifyLoaded(onLoaded cb)
    {
        cb(name, www.GetAudioClip(threeD));
    }

    public override void clean()
    {
        www.Dispose();
    }
}
