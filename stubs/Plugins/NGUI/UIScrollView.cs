// Stand-in for the NGUI plug-in's scroll view with its pull-to-refresh extension (not available
// here): a drag moves the view, a pull past the top refreshes, a pull up gets more.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIDragToRefresh DragToRefresh;
    public Action RefreshAction;
    public Action GetMoreAction;
    /// <summary>
    /// Getting more is allowed until the list says there is no more.
    /// </summary>
    public bool CanDragToGetMore = true;
    public bool isCanGetMore = true;
    public bool mCalculatedBounds;

    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
        mCalculatedBounds = false;
    }

    public void UpdatePosition()
    {
        mCalculatedBounds = false;
    }

    public void CallBackAfterRecvRefreshData()
    {
        DragToRefresh.State = "Idle";
    }

    public void CallBackAfterRecvGetMoreData()
    {
        isCanGetMore = true;
        DragToRefresh.State = "Idle";
    }

    /// <summary>
    /// Host-facing drag: a positive amount pulls the content up (scrolls down the list) and ends
    /// in GetMoreAction while CanDragToGetMore; a pull down past the top ends in RefreshAction.
    /// </summary>
    public void Drag(float amount)
    {
        Vector3 pos = transform.localPosition;
        pos.y += amount;
        if (pos.y < 0f)
        {
            pos.y = 0f;
            transform.localPosition = pos;
            if (RefreshAction != null)
                RefreshAction();
            return;
        }
        transform.localPosition = pos;
        if (amount > 0f && CanDragToGetMore && isCanGetMore && GetMoreAction != null)
        {
            isCanGetMore = false;
            GetMoreAction();
        }
    }
}

/// <summary>
/// The pull-to-refresh indicator; State is what it shows.
/// </summary>
public class UIDragToRefresh : MonoBehaviour
{
    public string State = "Idle";

    public void DragToRefresh(string name)
    {
        gameObject.SetActive(true);
        State = "Refreshing " + name;
    }

    public void DragToGetMore()
    {
        gameObject.SetActive(true);
        State = "GettingMore";
    }

    public void NoMoreToGet()
    {
        State = "NoMore";
    }
}
