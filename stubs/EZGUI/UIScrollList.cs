// Stand-in for the UI toolkit's scroll list (UIScrollList, UIListItemContainer, IUIObject): the items it holds.
using System.Collections.Generic;
using UnityEngine;

public interface IUIObject
{
    GameObject gameObject { get; }
}

public class UIListItemContainer : MonoBehaviour, IUIObject
{
}

public class UIScrollList : MonoBehaviour
{
    public readonly List<UIListItemContainer> items = new List<UIListItemContainer>();

    // The item last tapped; the player or a test sets it.
    public UIListItemContainer SelectedItem { get; set; }

    // 0 = top of the list, 1 = bottom.
    public float scrollPosition;

    // The item is put in the list, under the list's transform.
    public void AddItem(UIListItemContainer item)
    {
        items.Add(item);
        item.transform.parent = transform;
    }

    public void ClearList(bool destroy)
    {
        foreach (UIListItemContainer item in items)
        {
            if (destroy) Destroy(item.gameObject);
            else item.transform.parent = null;
        }
        items.Clear();
        SelectedItem = null;
    }

    public void ScrollListTo(float pos)
    {
        scrollPosition = Mathf.Clamp(pos, 0, 1);
    }
}
