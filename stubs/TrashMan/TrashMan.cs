// Stand-in for the TrashMan object pool: a bin per prefab; spawn gives an instance of a prefab
// that has a bin.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrashManRecycleBin
{
    public GameObject prefab;
}

public static class TrashMan
{
    private static readonly Dictionary<GameObject, TrashManRecycleBin> bins = new Dictionary<GameObject, TrashManRecycleBin>();

    public static void manageRecycleBin(TrashManRecycleBin recycleBin)
    {
        bins[recycleBin.prefab] = recycleBin;
    }

    public static GameObject spawn(GameObject go, Vector3 position, Quaternion rotation)
    {
        if (!bins.ContainsKey(go)) throw new InvalidOperationException("no recycle bin for " + go.name);
        return (GameObject)UnityEngine.Object.Instantiate(go, position, rotation);
    }
}
