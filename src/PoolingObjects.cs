/*
 * Serializable record of a prefab, name, count and flag; new instances default to one copy with
 * the flag set.
 */
using System;
using UnityEngine;

[Serializable]
public class PoolingObjects
{
    public string customName;
    public GameObject objectPrefab;
    public int quantity;
    public bool addAutoPoolScript;

    public PoolingObjects()
    {
        this.quantity = 1;
        this.addAutoPoolScript = true;
    }
}
