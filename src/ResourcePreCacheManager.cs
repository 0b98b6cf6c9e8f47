using System.Collections.Generic;
using Common.Base;
using UnityEngine;

/// <summary>
/// 战斗资源预缓存：sounds, skill prefabs and materials loaded once per fight scene, and a pool of
/// reusable effect objects (CIRCLE_USE) that are handed back after their pending time.
/// </summary>
public class ResourcePreCacheManager : MonoSceneSingleton<ResourcePreCacheManager>
{
    private Dictionary<string, AudioClip> mAudioClips = new Dictionary<string, AudioClip>();
    private Dictionary<string, GameObject> mSkillGameObjects = new Dictionary<string, GameObject>();
    private Dictionary<string, Material> mMaterials = new Dictionary<string, Material>();
    private Dictionary<string, List<GameObject>> mCircleUse = new Dictionary<string, List<GameObject>>();
    private List<ResourceRetrievePending> mPending = new List<ResourceRetrievePending>();

    public void AddAudioClipCache(string name)
    {
        if (!string.IsNullOrEmpty(name) && !mAudioClips.ContainsKey(name))
        {
            mAudioClips.Add(name, ResourceLoader.LoadResource<AudioClip>("Audio/" + name));
        }
    }

    public AudioClip GetAudioClipCache(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        AddAudioClipCache(name);
        return mAudioClips[name];
    }

    public void AddSkillGameObjectCache(string path)
    {
        if (!string.IsNullOrEmpty(path) && !mSkillGameObjects.ContainsKey(path))
        {
            mSkillGameObjects.Add(path, ResourceLoader.LoadResource<GameObject>(path));
        }
    }

    public GameObject GetSkillGameObjectCache(string path)
    {
        AddSkillGameObjectCache(path);
        return mSkillGameObjects[path];
    }

    public Material GetMaterialCache(string path)
    {
        Material material;
        if (!mMaterials.TryGetValue(path, out material))
        {
            material = ResourceLoader.LoadResource<Material>(path);
            mMaterials.Add(path, material);
        }
        return material;
    }

    /// <summary>
    /// Puts an effect object into the pool of its path, hidden, for GetCanCircleUseResource.
    /// </summary>
    public void AddCanCircleUseResource(string path, GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        List<GameObject> pool;
        if (!mCircleUse.TryGetValue(path, out pool))
        {
            pool = new List<GameObject>();
            mCircleUse.Add(path, pool);
        }
        if (!pool.Contains(obj))
        {
            pool.Add(obj);
        }
        obj.SetActive(false);
    }

    /// <summary>
    /// A hidden pooled object of that path, taken out of the pool, or null.
    /// </summary>
    public GameObject GetCanCircleUseResource(string path)
    {
        List<GameObject> pool;
        if (!mCircleUse.TryGetValue(path, out pool))
        {
            return null;
        }
        pool.RemoveAll(o => o == null);
        for (int i = 0; i < pool.Count; i++)
        {
            if (!pool[i].activeSelf)
            {
                GameObject obj = pool[i];
                pool.RemoveAt(i);
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// The object goes back to its pool (CIRCLE_USE) or is destroyed when Duration seconds from
    /// BeginPendingTime have passed.
    /// </summary>
    public void AddPendingRetrieveResource(ResourceRetrievePending info)
    {
        mPending.Add(info);
    }

    /// <summary>
    /// 王国守卫换关：drops the pooled and pending objects.
    /// </summary>
    public void ClearCacheResByKingDefsence()
    {
        foreach (List<GameObject> pool in mCircleUse.Values)
        {
            for (int i = 0; i < pool.Count; i++)
            {
                Destroy(pool[i]);
            }
        }
        mCircleUse.Clear();
        mPending.Clear();
    }

    void Update()
    {
        for (int i = mPending.Count - 1; i >= 0; i--)
        {
            ResourceRetrievePending info = mPending[i];
            if (Time.time - info.BeginPendingTime < info.Duration)
            {
                continue;
            }
            mPending.RemoveAt(i);
            if (info.ResourceGameObject == null)
            {
                continue;
            }
            if (info.ResourceType == CacheResourceType.CIRCLE_USE)
            {
                AddCanCircleUseResource(info.Name, info.ResourceGameObject);
            }
            else
            {
                Destroy(info.ResourceGameObject);
            }
        }
    }
}
