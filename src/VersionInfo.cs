/*
 * Stores a four-part dotted version, Channel.Client.Update.Count, loaded from LocalStorage under
 * client_version; GetString rebuilds the dotted text, and Save does nothing.
 */
using System;
using UnityEngine;

public class VersionInfo
{
    public Int16 Channel;
    public Int16 Client;
    public Int16 Update;
    public Int16 Count;

    private const string kClientVersionKey = "client_version";

    public bool Load()
    {
        if (!LocalStorage.HasKey(kClientVersionKey))
            return false;

        string oSource = LocalStorage.GetString(kClientVersionKey, string.Empty);
        return SetByString(oSource);
    }

    public bool SetByString(String version)
    {
        String [] oParts = version.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        if (oParts == null || oParts.Length != 4)
        {
            return false;
        }
        Channel = Int16.Parse(oParts[0]);
        Client = Int16.Parse(oParts[1]);
        Update = Int16.Parse(oParts[2]);
        Count = Int16.Parse(oParts[3]);
        return true;
    }

    public string GetString()
    {
        return Channel + "." + Client + "." + Update + "." + Count;
    }

    public void Save()
    {
        
    }
}
