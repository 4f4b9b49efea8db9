using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One line of a window's list: a name and a line of text under it. Windows fill their UIGrid
/// with these; a line of a kind with more to it derives from this and has a prefab of its name.
/// </summary>
public class ListItemObj : MonoBehaviour
{
    public UILabel m_Name;
    public UILabel m_Info;

    public static ListItemObj Create(UIGrid list, string name, string info)
    {
        return Create<ListItemObj>(list, name, info);
    }

    public static T Create<T>(UIGrid list, string name, string info) where T : ListItemObj
    {
        T item = GData.dataLoadManager.LoadObject(typeof(T).Name, "ResGUI/Common/").GetComponent<T>();
        item.transform.parent = list.transform;
        item.transform.localPosition = Vector3.zero;
        NGUITools.SetActive(item.gameObject, true);
        item.m_Name.text = name;
        item.m_Info.text = info;
        list.repositionNow = true;
        return item;
    }

    public static void Clear(UIGrid list)
    {
        foreach (Transform child in list.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>Takes the line kept under that id out of the list.</summary>
    public static void Remove(Dictionary<uint, ListItemObj> items, uint uID)
    {
        ListItemObj item;
        if (items.TryGetValue(uID, out item))
        {
            items.Remove(uID);
            item.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            Destroy(item.gameObject);
        }
    }
}
