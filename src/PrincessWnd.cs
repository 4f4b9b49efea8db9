using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// Raising a hero's five values by interactions: the values after an interaction, with their
/// change, and the interactions left.
/// </summary>
public class PrincessWnd : GeneralWnd<PrincessWnd>
{
    /// <summary>The item that buys one more interaction.</summary>
    const uint INTERACTIVE_ITEM = 1015;

    public UILabel[] m_Numericals;
    public UILabel m_ProduceTime;

    /// <summary>The hero's values after the interaction against nOldValues, the ones before.</summary>
    public void setLikeAblilty(M2C_PrincessMaker data, int[] nOldValues)
    {
        DB_HERO_FEELING feeling = data.cHerofeeling;
        int[] nValues = { feeling.iNumericalA, feeling.iNumericalB, feeling.iNumericalC, feeling.iNumericalD, feeling.iNumericalE };
        for (int i = 0; i < m_Numericals.Length && i < nValues.Length; i++)
        {
            int nChange = nValues[i] - nOldValues[i];
            m_Numericals[i].text = nChange == 0 ? nValues[i].ToString() : string.Format("{0} ({1:+0;-0})", nValues[i], nChange);
        }
        m_ProduceTime.text = _STRINGDATA_.GetString(8208) + GData.PlayerParams.GetInteractive();
    }

    /// <summary>No interactions are left: offers to use the item for one more.</summary>
    public void SetBuyInteractive()
    {
        _ITEMDATA_ itemData = _ITEMDATA_.GetData(INTERACTIVE_ITEM);
        AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500),
            string.Format(_STRINGDATA_.GetString(3813), itemData.pName), ConfirmToBuyInteractive);
    }

    void ConfirmToBuyInteractive()
    {
        if (GData.PlayerParams.GetItemNum(INTERACTIVE_ITEM) <= 0)
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), _STRINGDATA_.GetString(3828));
            return;
        }
        NetworkTask.PostPacket(new C2M_BuyInteractiveTimes());
    }
}
