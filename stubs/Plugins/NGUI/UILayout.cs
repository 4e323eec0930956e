// Stand-in for NGUI's layout (NGUI UI library): UIGrid lays its children out in cells, UIScrollView/UICenterOnChild move the content, NGUITools.AddChild.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    // The children in layout order: sorted by name when sorting is Alphabetic, else in sibling order.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform myTrans = transform;
        for (int i = 0; i < myTrans.childCount; i++)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public int GetIndex(Transform trans)
    {
        return GetChildList().IndexOf(trans);
    }

    public void AddChild(Transform trans)
    {
        AddChild(trans, true);
    }

    public void AddChild(Transform trans, bool sort)
    {
        if (trans == null)
        {
            return;
        }
        trans.parent = transform;
        Reposition();
    }

    // Places child n at cell (n % maxPerLine, n / maxPerLine), rows going down; keeps each child's z.
    public virtual void Reposition()
    {
        int x = 0;
        int y = 0;
        foreach (Transform t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

// The content of a scroll view is this object's children; scrolling moves this object from where it started.
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public float scrollWheelFactor = 0.25f;

    private Vector3 mStartPos;
    private bool mStartSet;

    internal Vector3 startPosition
    {
        get
        {
            if (!mStartSet)
            {
                mStartPos = transform.localPosition;
                mStartSet = true;
            }
            return mStartPos;
        }
    }

    void Awake()
    {
        mStartPos = transform.localPosition;
        mStartSet = true;
    }

    public void ResetPosition()
    {
        transform.localPosition = startPosition;
    }

    // One wheel step moves the content by 100 units times scrollWheelFactor.
    public void Scroll(float delta)
    {
        if (!enabled || scrollWheelFactor == 0f)
        {
            return;
        }
        float step = delta * scrollWheelFactor * 100f;
        Vector3 pos = transform.localPosition;
        if (movement == Movement.Horizontal)
        {
            pos.x += step;
        }
        else
        {
            pos.y -= step;
        }
        transform.localPosition = pos;
    }
}

// Centers the scroll view on a child; mCenteredObjectName (a field of this game's own NGUI) names that child.
public class UICenterOnChild : MonoBehaviour
{
    public string mCenteredObjectName = "";

    private GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    void Start()
    {
        if (mCenteredObject == null)
        {
            Recenter();
        }
    }

    // Centers on the child nearest to the middle of the view.
    public void Recenter()
    {
        UIScrollView sv = FindScrollView();
        Transform best = null;
        float bestDist = float.MaxValue;
        Vector3 offset = sv != null ? sv.transform.localPosition - sv.startPosition : Vector3.zero;
        UIGrid grid = GetComponent<UIGrid>();
        List<Transform> children = grid != null ? grid.GetChildList() : null;
        int count = children != null ? children.Count : transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform t = children != null ? children[i] : transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 p = sv != null ? sv.transform.InverseTransformPoint(t.position) : t.localPosition;
            float dist = Vector3.Distance(p + offset, Vector3.zero);
            if (dist < bestDist)
            {
                bestDist = dist;
                best = t;
            }
        }
        if (best != null)
        {
            CenterOn(best);
        }
    }

    public void CenterOn(Transform target)
    {
        if (target == null)
        {
            return;
        }
        mCenteredObject = target.gameObject;
        mCenteredObjectName = target.name;
        UIScrollView sv = FindScrollView();
        if (sv != null)
        {
            Vector3 p = sv.transform.InverseTransformPoint(target.position);
            Vector3 start = sv.startPosition;
            Vector3 pos = sv.transform.localPosition;
            if (sv.movement == UIScrollView.Movement.Horizontal)
            {
                pos.x = start.x - p.x;
            }
            else
            {
                pos.y = start.y - p.y;
            }
            sv.transform.localPosition = pos;
        }
    }

    private UIScrollView FindScrollView()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView sv = t.GetComponent<UIScrollView>();
            if (sv != null)
            {
                return sv;
            }
        }
        return null;
    }
}

public static class NGUITools
{
    // Instantiates prefab under parent, on the parent's layer, at the parent's origin.
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            go.name = prefab.name;
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}
