using UnityEngine;

public class UGUI : UIFormLogic
{
    public enum Direction
    {
        none,
        top,
        bottom,
        left,
        right
    }

    private Canvas cachedCanvas;
    public int OriginalDepth { get; private set; }
    public override void OnInit()
    {
        base.OnInit();
        UI = GameBase.GetComponent<UIComponent>();

        // With overrideSorting on, this form sorts on its own, regardless of the parent canvas.
        // The prefab's sortingOrder is captured once as the base offset.
        cachedCanvas = gameObject.GetOrAddComponent<Canvas>();

        cachedCanvas.overrideSorting = true;
        OriginalDepth = cachedCanvas.sortingOrder;
    }

    /// <summary>
    /// 当层级改变
    /// </summary>
    /// <param name="uiGroupDepth">uigroup层级</param>
    /// <param name="depthInUIGroup">uigroup内层级</param>
    protected override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
    {
        base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
        // The form's canvas goes to group depth + depth in group + original depth, e.g. 100 + 2 + 5
        // = 107; every child canvas, inactive ones included, moves by as much and keeps its order.
        var deltaDepth = uiGroupDepth + depthInUIGroup + OriginalDepth - cachedCanvas.sortingOrder;

        foreach (var canvas in GetComponentsInChildren<Canvas>(true))
            canvas.sortingOrder += deltaDepth;
    }
    /// <summary>
    /// A point just beyond the given screen edge, measured in pixels from the centre. For top, a
    /// height of 1080 and an offset of 50 give (0, 590, 0). Halving uses integer division, and none
    /// gives zero.
    /// </summary>
    protected Vector3 InitPoint(Direction dire,float offset)
    {
        switch (dire)
        {
            case Direction.top:
                return new Vector3(0, Screen.height/2+offset, 0);
            case Direction.bottom:
                return new Vector3(0, -Screen.height/2 - offset, 0);
            case Direction.left:
                return new Vector3(-Screen.width/2 - offset, 0, 0);
            case Direction.right:
                return new Vector3(Screen.width/2 + offset, 0, 0);
        }
        return Vector3.zero;
    }

    protected virtual void OnApplicationPause(bool isPause)
    {

    }
}
