/*
 * Switches a hotspot between its normal and hover textures, sets one float on its material, places
 * and names the hotspot, and can destroy every object tagged HotSpot. The renderer is cached in
 * Awake, so the texture setters need Awake to have run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Xml.Serialization;

public class HotSpotSetting : MonoBehaviour
{
    private Renderer render;
    public Texture m_HotSpotHover;
    public Texture m_HotSpotNormal;

    public string m_ShowText;
    public int m_NextSenceId;

    void Awake()
    {
        render = GetComponent<Renderer>();
    }

    public void SetHotSpotTexture(Texture m_Pic)
    {
        // Renderer.material gives this renderer its own material instance, so other objects
        // sharing the original material are not changed.
        render.material.mainTexture = m_Pic;
    }

    public void SetHotSpotNormalTexture()
    {
        if (m_HotSpotNormal != null)
        {
            render.material.mainTexture = m_HotSpotNormal;
        }
    }

    public void SetHotSpotHoverTexture()
    {
        if (m_HotSpotHover != null)
        {
            render.material.mainTexture = m_HotSpotHover;
        }
    }

    public void DistoryHotSpot()
    {
        GameObject[] hotSpots = GameObject.FindGameObjectsWithTag("HotSpot");

        for (int i = 0; i < hotSpots.Length; i++)
        {
            Destroy(hotSpots[i]);
        }
    }

    public void InstantialToScene(Vector3 m_position, Vector3 m_rotationEuler, string m_hotSpotName)
    {
        transform.position = m_position;
        transform.eulerAngles = m_rotationEuler;

        // m_hotSpotName must not be null, because Equals is called on it; an empty name keeps the
        // current name.
        if (!m_hotSpotName.Equals(string.Empty))
        {
            transform.name = m_hotSpotName;
        }
    }

    public void SharderSetting(bool Flash)
    {
        if (Flash == true)
        {
            GetComponent<Renderer>().material.SetFloat("_uvaddspeed", 1f);
        }
        else
        {
            GetComponent<Renderer>().material.SetFloat("_uvaddspeed", 0.001f);
        }
    }
}
