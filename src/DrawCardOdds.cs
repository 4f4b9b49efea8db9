/*
 * Builds one row of a draw-odds list from the DrawCardOdds prefab: a rank sprite, a percentage
 * label and, depending on the overload, an item rank number or a count of remaining draws. Both
 * Create overloads parent and place the new object, name it from the rank, fill its labels and
 * activate it, so the caller gets a visible row.
 */
using TELRELIN;
using UnityEngine;

public class DrawCardOdds : MonoBehaviour
{

    public UISprite m_Rank;

    public UILabel m_Odds;

    public UILabel m_ItemRank;

    public UILabel m_Times;

    public static DrawCardOdds Create(Transform parentTrans, Vector3 localPos, int nRank, double dOdds, bool bForItem = false)
    {
        GameObject obj = GData.dataLoadManager.LoadObject("DrawCardOdds", "ResGUI/HeroWnd/");
        DrawCardOdds cardOdds = obj.GetComponent<DrawCardOdds>();
        cardOdds.transform.parent = parentTrans;
        cardOdds.transform.localPosition = localPos;
        // The rank is negated into an unsigned value for the name, so nRank 1 gives 4294967294 and
        // nRank 3 gives 4294967292; higher ranks get smaller names.
        cardOdds.name = ((uint)(-1 - nRank)).ToString();
        // Item rows show the rank as a number beside a fixed star icon that is moved and scaled.
        // Hero rows show a rank picture from hero data instead and remove the number label.
        if (bForItem)
        {
            cardOdds.m_ItemRank.text = nRank.ToString();
            cardOdds.m_Rank.LoadAndSetIconExbyAtlas("stars_big_s1", "uiHeroBall", true);
            cardOdds.m_ItemRank.gameObject.transform.localPosition = new Vector3(-68,-12,cardOdds.m_ItemRank.transform.localPosition.z);
            cardOdds.m_ItemRank.gameObject.transform.localScale = new Vector3(32,32,1);
            cardOdds.m_Rank.gameObject.transform.localPosition = new Vector3(-6,cardOdds.m_Rank.gameObject.transform.localPosition.y,cardOdds.m_Rank.gameObject.transform.localPosition.z);
            cardOdds.m_Rank.gameObject.transform.localScale = new Vector3(80,76,1);
        }
        else
        {
            string spName = GameData._HERODATA_.GetPicName((byte)nRank, GData.GetCountryString());
            cardOdds.m_Rank.spriteName = spName;
            DestroyImmediate(cardOdds.m_ItemRank.gameObject);
            
        }
        // dOdds is printed as it comes, so a caller passing 33.3 shows 33.3%.
        cardOdds.m_Odds.text = dOdds.ToString() + "%";
        NGUITools.SetActive(cardOdds.gameObject, true);
        return cardOdds;
    }

    public static DrawCardOdds Create(Transform parentTrans, Vector3 localPos, int nRank, double dOdds,int lastTimes,int pickUpLastTimes)
    {
        GameObject obj = GData.dataLoadManager.LoadObject("DrawCardOdds", "ResGUI/HeroWnd/");
        DrawCardOdds cardOdds = obj.GetComponent<DrawCardOdds>();
        cardOdds.transform.parent = parentTrans;
        cardOdds.transform.localPosition = localPos;
        cardOdds.name = ((uint)(-1 - nRank)).ToString();
            string spName = GameData._HERODATA_.GetPicName((byte)nRank, GData.GetCountryString());
            cardOdds.m_Rank.spriteName = spName;
            DestroyImmediate(cardOdds.m_ItemRank.gameObject);
            
        
        // Green text marks pickup draws: pickUpLastTimes 2 and lastTimes 5 show a green 2 followed
        // by +5, and lastTimes 0 shows only the green 2. Any other case, including no pickups,
        // shows lastTimes alone.
        if (pickUpLastTimes >0 && lastTimes != 0)
        {
            cardOdds.m_Times.text = "[00FF00]" + pickUpLastTimes.ToString() + "[-]+" + lastTimes.ToString();
        }
        else if (lastTimes==0 && pickUpLastTimes>0)
        {
            cardOdds.m_Times.text = "[00FF00]" + pickUpLastTimes.ToString();
        }
        else
        {
            cardOdds.m_Times.text = lastTimes.ToString();
        }
        
        cardOdds.m_Odds.text = dOdds.ToString() + "%";
        NGUITools.SetActive(cardOdds.gameObject, true);
        return cardOdds;
    }
}
