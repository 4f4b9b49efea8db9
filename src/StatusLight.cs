using UnityEngine;

/// <summary>
/// One point of an equipment's value (attack, defence, HP or critical) in its row of lights.
/// </summary>
public class StatusLight : MonoBehaviour
{
    public UISprite m_Equip_Status;
    /// <summary>The effect its window plays on it when the point grows.</summary>
    public GameObject m_EffectObj;

    /// <summary>The light of point uIndex of a value uValue, lit when the value reaches it; bPreview dims a lit point that an upgrade only promises.</summary>
    public static StatusLight Create(Transform Parent, uint uValue, uint uIndex, bool bPreview = false)
    {
        StatusLight light = GData.dataLoadManager.LoadObject("StatusLight", "ResGUI/EquipWnd/").GetComponent<StatusLight>();
        light.transform.parent = Parent;
        light.transform.localPosition = Vector3.zero;
        light.name = uIndex.ToString("00");
        if (uIndex < uValue)
        {
            light.m_Equip_Status.spriteName = "Equip_GrGrowed";
            light.m_Equip_Status.alpha = bPreview ? 0.5f : 1f;
        }
        NGUITools.SetActive(light.gameObject, true);
        return light;
    }
}
