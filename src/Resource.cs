/*
 * Base for WWW downloads, with a status state machine. The first load() moves RS_INIT to
 * RS_LOADING and creates the WWW through getWWW; later load() calls poll until the request
 * finishes or fails and set RS_LOADED. implement() then turns RS_LOADED into RS_FINI once, and
 * subclasses extend it to parse the data and call the onLoadeds callbacks. ResourceLoader drives
 * these calls each frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Schemas;

public class Resource
{
    public string name;
    public string url;
    public ResourceStatus status;
    public WWW www;
    public string error;
    protected List<onLoaded> onLoadeds = new List<onLoaded>();

    public Resource(){
    }

    public Resource(string name, string url)
    {
        this.name = name;
        string base_path = ResourceLoader.getBasePath();
        // The trailing slash is trimmed so the join has a single slash. For example, "a/b/" and
        // "x.dat" give "a/b/x.dat".
        if (base_path.EndsWith("/"))
        {
            base_path = base_path.Substring(0, base_path.Length - 1);
        }

        this.url = base_path + "/" + url;
        Debug.Log("Resource:" +name + "," +this.url);
        status = ResourceStatus.RS_INIT;
    }

    ~Resource() { }

    protected virtual WWW getWWW()
    {
        return new WWW(url);
    }

    public void load()
    {
        if (status == ResourceStatus.RS_INIT)
        {
            error = null;
            status = ResourceStatus.RS_LOADING;
            www = getWWW();
        }
        else if (status == ResourceStatus.RS_LOADING)
        {
            if (www.isDone)
            {
                status = ResourceStatus.RS_LOADED;
            }

            // An error also counts as loaded. The message is kept in error, and implement logs it.
            if (www.error != null)
            {
                status = ResourceStatus.RS_LOADED;
                error = www.error;
                Debug.Log("Failed: " + name + ",url:"+url+",error:" + error);
            }
        }
    }

    /// <summary>
    /// Null callbacks are ignored. Adding the same callback twice makes it run twice.
    /// </summary>
    public void addLoadedDelegate(onLoaded cb)
    {
        if (cb == null)
        {
            return;
        }

        onLoadeds.Add(cb);
    }

    public virtual bool implement()
    {
        // Returns true exactly once, on the RS_LOADED to RS_FINI transition. Later calls return
        // false.
        if (status == ResourceStatus.RS_LOADED)
        {
            if (error != null)
            {
                Debug.LogError("Load: " + name + ",error:" + error);
            }

            status = ResourceStatus.RS_FINI;

            return true;
        }

        return false;
    }

    public virtual void notifyLoaded(onLoaded cb){ }

    public virtual void clean() { }

}
