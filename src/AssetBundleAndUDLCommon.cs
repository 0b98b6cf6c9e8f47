/*
 * Plain data holders: one for an asset bundle's state and source, one for a serializable
 * name-version pair.
 */
using System;
using UnityEngine;

public class AssetBundleInfo
{
    public string Name;
    public int Version;
    public string URL;
    public AssetBundle AB;
    public bool Local = false;
    public float Size;
}

[Serializable]
public class AssetBundleVersionInfo
{
    public string AssetBundleName;
    /// <summary>
    /// Starts at -1 until a version is assigned.
    /// </summary>
    public int AssetBundleVersion = -1;
}
