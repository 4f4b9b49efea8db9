/*
 * Shows an addendum boss's portrait with challenge and finish buttons. ObjShow activates the
 * object and calls Init, which stores the boss ID, starts loading the portrait with
 * SetMainHeroPicEx as the callback, and wires both buttons. The callback looks the boss up again
 * by the stored ID to position the sprite and, for awaken levels 1 or 2, adds effects through
 * SetFaceEffect. Challenge passes the ID to the battle window, and finish ends the battle; both
 * destroy this window.
 */
using System;
using TELRELIN.GameData;
using UnityEngine;

public class AddendumBossWnd : GeneralWnd<AddendumBossWnd>
{
    public UISprite m_HeroBigPic = null;
    public GameObject m_ChallengeBtn = null;
    public GameObject m_FinishBtn = null;


    private uint m_AddBossID = 0;


    /// <summary>
    /// Static, so it is shared by every instance and outlives the window; SetFaceEffect fills only
    /// slots 3 and 4.
    /// </summary>
    private static GameObject[] g_particleObjs = new GameObject[6];
    private void Init(uint addbossID)
    {
        m_AddBossID = addbossID;
        var oData = GameData._GAMEDATA_<uint, _ADDENDUMBOSSDATA_>.GetData(m_AddBossID);
        if (oData != null)
        {
            m_HeroBigPic.LoadAndSetIconExbyCharaPic(GData.PlayerParams.GetCharaPic(oData), SetMainHeroPicEx, null, true, false);
        }
        // Plain assignment replaces any earlier handler, so calling Init again does not stack
        // clicks.
        UIEventListener.Get(m_FinishBtn).onClick = CloseWnd;
        UIEventListener.Get(m_ChallengeBtn).onClick = ChallengeBtn;
    }

    private void CloseWnd(GameObject obj)
    {
        GeneralWnd<AddendumBossWnd>.DestroyWnd();

        MainScreen.self.m_BattleWnd.FinishBattle();
    }
    private void ChallengeBtn(GameObject obj)
    {
        // An ID of zero means no boss was set, so the click does nothing.
        if (m_AddBossID > 0)
        {
           MainScreen.self.m_BattleWnd.GoAddendumBoss(m_AddBossID);
            GeneralWnd<AddendumBossWnd>.DestroyWnd();
        }
    }
    public void ObjShow(bool bShow, uint BossID = 0)
    {
        if (bShow)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            Init(BossID);
        }
        else
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
    private void SetMainHeroPicEx(object obj)
    {
        // Reads the ID stored on the window, not a callback argument, so a later Init before
        // loading finishes makes this use the newer boss.
        var oData = GameData._GAMEDATA_<uint, _ADDENDUMBOSSDATA_>.GetData(m_AddBossID);
        if (oData == null)
        {
            return;
        }
        var oPicData = GameData._GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(oData.uPicID);
        if (m_HeroBigPic != null && oPicData != null)
        {
            float fYOffset = GData.CheckCountry_JP() ? 540f : 600f;
            m_HeroBigPic.pivot = UIWidget.Pivot.TopLeft;
            // When the portrait path equals the awakened path, "ResDATA/MERC/<pAwakePicID>/", the
            // awakened centre offsets are used instead of the normal ones.
            Vector2 Pos = GData.PlayerParams.GetCharaPic(oData) == String.Format("{0}/", ("ResDATA/MERC/" + oPicData.pAwakePicID)) ? new Vector2(oPicData.nACenterX, oPicData.nACenterY) : new Vector2(oPicData.nCenterX, oPicData.nCenterY);
            // For example, outside Japan the Y offset is 600, so the sprite sits at (110 +
            // centerX, -522 + centerY).
            m_HeroBigPic.transform.localPosition = new Vector3(110, fYOffset - 1122, 0) + new Vector3(Pos.x, Pos.y, 0);
            switch (oData.cAwaken)
            {
                case 2:
                    break;
                case 1:
                    m_HeroBigPic.effectStyle = UISprite.Effect.Outline;
                    m_HeroBigPic.effectDistance = new Vector2(3, 3);
                    break;
            }
            if (oData.cAwaken == 2 || oData.cAwaken == 1)
            {
                SetFaceEffect(oData, m_HeroBigPic.transform.parent, new Vector3(0, -100, -1), true);
            }
        }
    }

    public static void SetFaceEffect(_ADDENDUMBOSSDATA_ bossData, Transform parent, Vector3 pos, bool bReset)
    {
        if (bReset)
        {
            // 先删除
            foreach (GameObject obj in g_particleObjs)
            {
                if (obj != null)
                {
                    // Unity's overloaded equality makes destroyed slots compare equal to null, so
                    // the display loop below skips them.
                    GameObject.DestroyImmediate(obj);
                }
            }
        }

        switch (bossData.cAwaken)
        {
            case 2:
                g_particleObjs[3] = GData.dataLoadManager.LoadParticleObject("3004");
                break;
            case 1:
                g_particleObjs[4] = GData.dataLoadManager.LoadParticleObject("3003");
                break;
        }
        // 加载显示
        foreach (GameObject obj in g_particleObjs)
        {
            if (obj != null)
            {
                obj.transform.parent = parent;
                // Slots 0 to 2 go at pos, slot 3 goes 2 nearer in z and 4 to 5 go 2 farther; with
                // pos (0,-100,-1) slot 3 lands at z -3 and slot 4 at z 1.
                obj.transform.localPosition = Array.IndexOf(g_particleObjs, obj) <= 2 ? pos :
                    (Array.IndexOf(g_particleObjs, obj) == 3 ? pos + new Vector3(0, 0, -2) : pos + new Vector3(0, 0, 2));
                obj.transform.eulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                ParticleScaler.AddParticleScaler(obj);
                obj.gameObject.SetActive(true);
            }
        }
    }
}
