using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  here was a entity for VR scene
/// </summary>
/// 
public class SceneEntityMr : MonoBehaviour
{
    /// <summary>
    /// Holds tour data and a lookup of scenes by id; both are read-only from outside.
    /// </summary>
    private RoamingDB _roamingDB;
    private Dictionary<int, bftourScene> _roamingDict = new Dictionary<int, bftourScene>();

    public RoamingDB roamingDB
    {
        get { return _roamingDB; }
    }
    public Dictionary<int, bftourScene> RoamingDict
    {
        get { return _roamingDict; }
    }
}
