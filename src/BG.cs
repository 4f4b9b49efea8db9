using UnityEngine;

/// <summary>
/// The title's background. m_bInit tells the title task it has started.
/// </summary>
public class BG : MonoBehaviour
{
    public bool m_bInit;

    void Start()
    {
        m_bInit = true;
    }
}
