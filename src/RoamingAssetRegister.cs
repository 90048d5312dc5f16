/*
 * Holds an environment material assigned in the Unity inspector; it has no logic.
 */
using UnityEngine;

public class RoamingAssetRegister : MonoBehaviour
{
    public Material m_EnvironmentMat;
}
