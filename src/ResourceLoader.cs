/*
 * Singleton download queue. resources holds pending requests and loaded maps finished ones by
 * name. loadAll, called each frame, polls the pending requests, moves finished ones into loaded,
 * runs their implement and drops them from the queue.
 */
using UnityEngine;
using System.Collections.Generic;

using Schemas;

public class ResourceLoader
{
    protected List<Resource> resources = new List<Resource>();
    protected Dictionary<string, Resource> loaded = 
        new Dictionary<string, Resource>();

    protected static ResourceLoader instance;

    public ResourceLoader() { }

    public static ResourceLoader getInstance()
    {
        // Created on the first call and reused afterwards.
        if (instance == null)
        {
            instance = new ResourceLoader();
        }

        return instance;
    }

    /// <summary>
    /// Both paths point inside the Android application archive; getBasePath adds the android
    /// subfolder.
    /// </summary>
    public static string getRawBasePath()
    {
        return "jar:file://" + Application.dataPath + "!/assets";
    }

    public static string getBasePath()
    {
        return "jar:file://" + Application.dataPath + "!/assets/android";
    }

    protected void addResource(Resource res)
    {
        resources.Add(res);
    }

    public Resource addObjResource(
        string name, string url, onLoaded cb, int version, bool needUnload)
    {
        // Duplicates are detected only against pending requests, so a name that has already
        // finished gets a new ObjResource. ".dat" is appended to the url.
        Resource res = resources.Find(x=>x.name==name);
        if (res != null)
        {
            if (cb != null)
            {
                res.addLoadedDelegate(cb);
            }

            return res;
        }
        
        res = new ObjResource(name, url+".dat", version, needUnload);
        if (cb != null)
        {
            res.addLoadedDelegate(cb);
        }
        addResource(res);
        return res;
    }

    public void addOggResource(string name, string url, onLoaded cb, bool threeD = false)
    {
        Resource res = resources.Find(x=>x.name==name);
        if (res != null)
        {
            res.addLoadedDelegate(cb);
        }
        else
        {
            res = new OggResource(name, url, threeD);
            res.addLoadedDelegate(cb);
            addResource(res);
        }
    }

    /// <summary>
    /// Cleans and forgets only finished resources; pending requests are left in the queue.
    /// </summary>
    public void removeAll()
    {
        foreach (var info in loaded)
        {
            info.Value.clean();
        }

        loaded.Clear();
    }

    public void remove(string name)
    {
        // A name that is not loaded is a no-op.
        if (loaded.ContainsKey(name))
        {
            Debug.Log("remove res:" + name);
            loaded[name].clean();
            loaded.Remove(name);
        }
    }

    /// <summary>
    /// Sees only finished resources; a pending name returns null.
    /// </summary>
    public Resource getResource(string name)
    {
        if (!loaded.ContainsKey(name))
        {
            return null;
        }
        return loaded[name];
    }

    /// <summary>
    /// Call once per frame until it returns true. A name that finishes again replaces its loaded
    /// entry.
    /// </summary>
    public bool loadAll()
    {
        if (resources.Count == 0)
        {
            return true;
        }

        // 发起下载请求
        List<Resource> to_loads = resources.FindAll(x => x.status == ResourceStatus.RS_LOADING);
        foreach (Resource res in to_loads)
        {
            res.load();
        }

        // 下载完成，实例化文件
        List<Resource> to_preloads = resources.FindAll(x => x.status == ResourceStatus.RS_LOADED);
        foreach (Resource res in to_preloads)
        {
            // The entry is stored before implement runs, so callbacks can already find it through
            // getResource.
            loaded[res.name] = res;
            res.implement();
            resources.Remove(res);
        }

        // 完成后，从资源列表中移除
        List<Resource> to_removes =
            resources.FindAll(x => x.status == ResourceStatus.RS_FINI);
        foreach (Resource res in to_removes)
        {
            resources.Remove(res);
        }

        // True once no request remains pending.
        return resources.Count == 0;
    }
}
