// Stand-in for the HUD asset's manager: it holds the local player and its HUD entries and draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class bl_HudManager : MonoBehaviour
{
    public Transform LocalPlayer;
    public List<bl_HudInfo> Huds = new List<bl_HudInfo>();
}

public class bl_HudInfo
{
    public Texture2D m_Icon;
    public Transform m_Target;
}
