using UnityEngine;

/// <summary>
/// The rename window over the main screen. The server's answer to a rename closes it.
/// </summary>
public class InputNameWnd : MonoBehaviour
{
    public GameObject m_CancelBtn;

    void Start()
    {
        UIEventListener.Get(m_CancelBtn).onClick = go => Destroy(gameObject);
    }
}
