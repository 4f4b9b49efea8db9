using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial: plays the tutorial groups asked of it one after another (m_Group, the one
/// playing at m_uPlayIndex), each until the player taps on, then does what was asked after it.
/// </summary>
public class NewHandWnd : GeneralWnd<NewHandWnd>
{
    public delegate void EndDo();

    /// <summary>A tutorial group to play and what to do when it ends.</summary>
    public class Group
    {
        public uint uGroup;
        public EndDo endDo;
    }

    public UILabel m_GroupNum;
    public GameObject m_NextBtn;
    public GameObject m_ResendBtn;

    public List<Group> m_Group = new List<Group>();
    public int m_uPlayIndex;

    void Start()
    {
        UIEventListener.Get(m_NextBtn).onClick = PlayNext;
    }

    public static void ShowNewHand(uint uGroup, EndDo endDo = null)
    {
        if (m_Self == null)
        {
            Create("NewHandWnd", "ResGUI/NewHandWnd/");
        }
        m_Self.m_Group.Add(new Group { uGroup = uGroup, endDo = endDo });
        m_Self.m_GroupNum.text = m_Self.m_Group[m_Self.m_uPlayIndex].uGroup.ToString();
    }

    void PlayNext(GameObject go)
    {
        EndDo endDo = m_Group[m_uPlayIndex].endDo;
        if (++m_uPlayIndex < m_Group.Count)
        {
            m_GroupNum.text = m_Group[m_uPlayIndex].uGroup.ToString();
        }
        else
        {
            DestroyWnd();
        }
        if (endDo != null)
        {
            endDo();
        }
    }

    /// <summary>The reply the tutorial waited for has come: the resend button goes.</summary>
    public void CloseResend()
    {
        m_ResendBtn.SetActive(false);
    }
}
