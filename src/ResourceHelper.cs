/*
 * Keeps a static list of versioned resource paths and offers loading helpers. Assets are tried
 * through Resources first, or are queued on ResourceLoader, with callbacks run when they finish.
 * maxResId tracks the highest id registered.
 */
using UnityEngine;
using System;
using Schemas;
using System.Collections.Generic;

public class ResourceVersionPath
{
    public int id;
    public string path;
    public int version;
    public ResourceVersionPath() { }
}

public class ResourceHelper
{
    protected static List<ResourceVersionPath> resVersions =
        new List<ResourceVersionPath>();

    protected static int maxResId = 0;

    public ResourceHelper()
    {
    }

    public static void addResourceVersionPath(ResourceVersionPath res)
    {
        // maxResId only grows, and clearAllResourceVersions does not reset it.
        if (maxResId < res.id)
        {
            maxResId = res.id;
        }

        resVersions.Add(res);
    }

    /// <summary>
    /// Returns the first entry, in insertion order, whose id exceeds cur_id, not the smallest such
    /// id. For example, with ids added as 5, 3, 7 and cur_id 2, it returns 5. When cur_id is at or
    /// above maxResId, it returns null.
    /// </summary>
    public static ResourceVersionPath getNextResourceVersionPath(int cur_id)
    {
        if (cur_id >= maxResId)
        {
            return null;
        }

        if (resVersions.Count == 0)
        {
            return null;
        }

        foreach (ResourceVersionPath path in resVersions)
        {
            if (path.id > cur_id)
            {
                return path;
            }
        }

        return null;
    }

    public static ResourceVersionPath[] getAllResourceVersionPath()
    {
        return resVersions.ToArray();
    }

    public static void clearAllResourceVersions()
    {
        resVersions.Clear();
    }

    public static void Instantiate(string name, string url, onLoaded cb, bool libImmediately = true)
    {
        UnityEngine.Object obj = Resources.Load(url);
        // The callback runs at once, even when Resources.Load found nothing.
        cb(name, obj);
    }

    /// <summary>
    /// When the clip is not in Resources, the Ogg path is used. An already loaded resource notifies
    /// the callback right away; otherwise addOggResource queues the download or attaches the
    /// callback to a pending one.
    /// </summary>
    public static void LoadMp3(
        string name, string url, onLoaded cb, bool threeD = false)
    {
        UnityEngine.Object obj = Resources.Load(url);
        if (obj != null)
        {
            cb(name, obj);
        }
        else
        {
            Resource res =
                ResourceLoader.getInstance().getResource(name);
            
            if (res == null)
            {
                ResourceLoader.getInstance().addOggResource(name, url, cb, threeD);
            }
            else
            {
                res.notifyLoaded(cb);
            }
        }
    }

    public static WWW LoadWWW(string name, string url)
    {
        ResourceVersionPath ver_path = resVersions.Find(o=>o.path == name);
        // An unknown name is registered with id maxResId + 1 and version 0.
        if (ver_path == null)
        {
            Debug.LogError("null res version:" + name);
			ver_path = new ResourceVersionPath();
				ver_path.id = ++maxResId;
				ver_path.path = name;
				resVersions.Add(ver_path);
        }
        Resource res =
            ResourceLoader.getInstance().getResource(name);
        if (res == null)
        {
            res = ResourceLoader.getInstance().addObjResource(
                name, url, null, ver_path.version, false);
        }
        else if (res.www == null || res.www.assetBundle == null)
        {
            Debug.Log("reload again:" + url);
            ResourceLoader.getInstance().remove(name);
            res = ResourceLoader.getInstance().addObjResource(
                name, url, null, ver_path.version, false);
        }

        // The returned WWW may still be downloading.
        return res.www;
    }
}
