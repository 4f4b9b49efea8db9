using UnityEngine;

/// <summary>
/// The bar at the top of the main screen; its button buys points.
/// </summary>
public class MenuTitle : MonoBehaviour
{
    public GameObject m_BuyPointBtn;

    void Start()
    {
        UIEventListener.Get(m_BuyPointBtn).onClick = go => GoBuyPointWnd();
    }

    public void GoBuyPointWnd()
    {
        MainScreen.self.CreateAndOpenBuyPointWnd();
    }
}
