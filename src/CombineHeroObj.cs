/*
 * Shows one hero slot in the combine window. Create instantiates the CombineHeroObj prefab from
 * ResGUI/CombineWnd/, while Clone adds a second component onto an existing object that shares its
 * widget references. Either way, UpdateData must then be called to bind the click handler and fill
 * the slot. UpdateData shows the hero picture, name and animation when m_HeroGroup.id is nonzero,
 * hiding the name and blacking out the picture for heroes the player has not logged. It also shows
 * the m_Appoint marker when the hero is listed in the recipe currently chosen in CombineWnd.
 */
using TELRELIN.GameData;
using UnityEngine;


public class CombineHeroObj : MonoBehaviour
{

	public UISprite m_Pic = null;
    public UISprite m_HeroBg = null;
    public GameObject m_Appoint = null;
    public UISpriteAnimation m_Ani = null;
    public UILabel m_HeroName = null;
    /// <summary>
    /// Holds the local position passed at creation or clone time.
    /// </summary>
    public Vector3 m_Center;
    public uint m_PicID = 0;
    public _HEROGROUPDATA_ m_HeroGroup;
    public GameObject m_HeroObj = null;

    public delegate void ClickHero(CombineHeroObj CombineHeroObj);

    /// <summary>
    /// Called with this slot when its background is clicked; while null, clicks do nothing.
    /// </summary>
    public ClickHero m_ClickHero = null;

    private void ClickHeroObj(GameObject obj)
    {
        if (m_ClickHero != null)
        {
            m_ClickHero(this);
        }

    }

    public static CombineHeroObj Create(Transform parentTrans, Vector3 localPos, _HEROGROUPDATA_ heroGroup, ClickHero clickHero)
    {
		// The loaded prefab must carry a CombineHeroObj component, since its widget fields come
		// from the prefab and only the data and callback are set here.
		CombineHeroObj script = GData.dataLoadManager.LoadObject("CombineHeroObj", "ResGUI/CombineWnd/").GetComponent<CombineHeroObj>();
		script.transform.parent = parentTrans;
		script.transform.localPosition = localPos;
        script.m_HeroGroup = heroGroup;
		script.m_ClickHero = clickHero;
		script.m_Center = localPos;
		NGUITools.SetActive(script.gameObject, true);
        // The appoint marker starts hidden; UpdateData decides whether to show it.
        script.m_Appoint.SetActive(false);	
		return script;
    }


    //从源复制对象
    public static CombineHeroObj Clone(CombineHeroObj src, Vector3 localPos, _HEROGROUPDATA_ heroGroup, ClickHero clickHero)
    {
        // Adds a new component to the source's own game object instead of instantiating one, so
        // both components point at the same widgets; the clone's callback only takes effect once
        // UpdateData rebinds the click.
        CombineHeroObj script = src.gameObject.AddComponent<CombineHeroObj>();
        script.m_HeroBg = src.m_HeroBg;
        script.m_HeroName = src.m_HeroName;
        script.m_Pic = src.m_Pic;
        script.m_PicID = src.m_PicID;
        script.m_Ani = src.m_Ani;
        script.m_HeroObj = src.m_HeroObj;
        script.m_Appoint = src.m_Appoint;
        script.m_Center = localPos;
        script.m_HeroGroup = heroGroup;
        script.m_ClickHero = clickHero;
      
        return script;
    }

    public void UpdateData()
    {

        // Plain assignment replaces any earlier handler on the background, so clicks go only to
        // the component whose UpdateData ran last.
        UIEventListener.Get(m_HeroBg.gameObject).onClick = ClickHeroObj;
         m_Appoint.SetActive(false);
        // An id of 0 marks an empty slot, which only hides the hero object.
        if (m_HeroGroup.id != 0)
        {
            _HERODATA_ hero = _HERODATA_.GetData(m_HeroGroup.uHeroXID);
            if (hero == null)
                return;

            // The group id is stored as the sprite's object name so SetPicActive can parse it back
            // once the picture has loaded.
            m_Pic.gameObject.name = m_HeroGroup.id.ToString();
            string picid = m_HeroGroup.uSDPicID + "w-00";
            m_Pic.LoadAndSetIconExbyCharaSDPic(
               picid,
               m_HeroGroup.pPicPath, SetPicActive, m_Pic);
            // A hero not yet logged gets a placeholder name, no animation and a black silhouette.
            m_HeroName.text = GData.PlayerParams.IsLogHeroPicID(m_HeroGroup.id) ? hero.pName : "？？？";
            m_Ani.enabled = GData.PlayerParams.IsLogHeroPicID(m_HeroGroup.id) ? true :false ;
            m_Pic.color = GData.PlayerParams.IsLogHeroPicID(m_HeroGroup.id) ? Color.white : Color.black;
            m_HeroObj.SetActive(true);

        }
        else
        {
             m_HeroObj.SetActive(false);      
        }



        // Reads the recipe chosen in the CombineWnd singleton; with no matching recipe the appoint
        // marker stays hidden.
        _COMBINEDATA_ data = _COMBINEDATA_.GetData(GeneralWnd<CombineWnd>.m_Self.m_ChoiceItemID);
        if (data == null)
            return;


        // The marker appears if any appointed character id equals this group's id, e.g.
        // uAppointCharID {5, 9} with group id 9 shows it.
        foreach (uint id in data.uAppointCharID)
        {
            if (id == m_HeroGroup.id)
            {
                m_Appoint.SetActive(true);
            }
        }

   


    }

    private void SetPicActive(System.Object obj)
    {
        UISprite heroPic = obj as UISprite;
        UISpriteAnimation anim = heroPic.gameObject.GetComponent<UISpriteAnimation>();
        if (obj == null)
            return;

        // Parses the group id back from the object name set in UpdateData.
        _HEROGROUPDATA_ group = _HEROGROUPDATA_.GetData(System.Convert.ToUInt32(heroPic.gameObject.name));
        if (group == null)
            return;

        // Frames are looked up by the group's picture id followed by "w-", looping at 8 frames per
        // second.
        anim.namePrefix = group.uSDPicID + "w-";
        anim.framesPerSecond = 8;
        anim.loop = true;
        NGUITools.SetActive(anim.gameObject, true);
    }

}
