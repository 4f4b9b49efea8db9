using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// A hero of a draw's pool in the pool's menu: its ball and rank and, for a pool with a limited
/// number of each hero, how many are left and whether it is picked up.
/// </summary>
public class HeroMenuBall : MonoBehaviour
{
    public UISprite m_Ball;
    public UISprite m_Rank;
    public GameObject m_LastTimeObj;
    public UILabel m_LastTime;
    public GameObject m_PickUp;

    /// <summary>The ball of hero uHeroID; nSort orders it in the menu.</summary>
    public static HeroMenuBall Create(Transform Parent, Vector3 Pos, uint uHeroID, int nSort)
    {
        HeroMenuBall ball = Load(Parent, Pos, uHeroID, nSort);
        ball.m_LastTimeObj.SetActive(false);
        ball.m_PickUp.SetActive(false);
        return ball;
    }

    /// <summary>The ball of hero uHeroID with nLastTimes left, at place nIndex; nPickUp is its place among the picked-up heroes, -1 if it is not one.</summary>
    public static HeroMenuBall CreateLastTime(Transform Parent, Vector3 Pos, uint uHeroID, int nLastTimes, int nIndex, int nPickUp)
    {
        HeroMenuBall ball = Load(Parent, Pos, uHeroID, nIndex);
        ball.m_LastTime.text = "x" + nLastTimes;
        ball.m_Ball.color = nLastTimes == 0 ? Color.gray : Color.white;
        ball.m_PickUp.SetActive(nPickUp >= 0);
        return ball;
    }

    static HeroMenuBall Load(Transform Parent, Vector3 Pos, uint uHeroID, int nOrder)
    {
        HeroMenuBall ball = GData.dataLoadManager.LoadObject("HeroMenuBall", "ResGUI/HeroWnd/").GetComponent<HeroMenuBall>();
        ball.transform.parent = Parent;
        ball.transform.localPosition = Pos;
        ball.name = nOrder.ToString("00000000");
        _HERODATA_ hero = _HERODATA_.GetData(uHeroID);
        ball.m_Ball.LoadAndSetIconExbyAtlas(hero.uPicid.ToString(), _HEROGROUPDATA_.GetData(hero.uPicid).pBallPath);
        ball.m_Rank.spriteName = _HERODATA_.GetPicName(hero.cRank, GData.GetCountryString());
        NGUITools.SetActive(ball.gameObject, true);
        return ball;
    }
}
