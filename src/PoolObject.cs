/*
 * Holds a pool name and a pooled flag, and allows only one instance per GameObject.
 */
using UnityEngine;

/// <summary>
/// An empty menu path hides this component from the Add Component menu.
/// </summary>
[AddComponentMenu("")]
[DisallowMultipleComponent]
public class PoolObject : MonoBehaviour
{
    public string poolName;

    public bool isPooled;
}
