using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero in the log of a draw: its walking SD picture, who drew it and, for a pool with a limited
/// number of each hero, how many are left.
/// </summary>
public class DrawCardHeroObj : MonoBehaviour
{
    public UISpriteAnimation m_HeroAni;
    public UISprite m_HeroPic;
    public UILabel m_HeroName;
    public UILabel m_LastTime;
    public UISprite m_LastTimeBG;
    public GameObject m_LastTimeObj;
    public DB_HERO_DATA m_HeroData;
    /// <summary>Set once the picture is loaded.</summary>
    public bool m_PicReady;

    public static DrawCardHeroObj Create(Transform Parent)
    {
        DrawCardHeroObj obj = GData.dataLoadManager.LoadObject("DrawCardHeroObj", "ResGUI/HeroWnd/").GetComponent<DrawCardHeroObj>();
        obj.transform.parent = Parent;
        obj.transform.localPosition = Vector3.zero;
        NGUITools.SetActive(obj.gameObject, true);
        return obj;
    }

    public void setData(DB_HERO_DATA hero)
    {
        m_HeroData = hero;
        bool bAwake = hero.IsAwakeSDSet();
        string picID = GData.PlayerParams.GetCharaSDPicID(hero.uXID, bAwake);
        m_HeroAni.namePrefix = picID + "w-";
        m_HeroPic.LoadAndSetIconExbyCharaSDPic(picID + "w-00", GData.PlayerParams.GetCharaPath(hero.uXID, bAwake), PicLoaded, m_HeroPic);
    }

    void PicLoaded(object pic)
    {
        m_PicReady = true;
    }
}
