// Stand-in for the EZ GUI kit: the controls the game's scripts use, holding state and running click callbacks, no rendering.
using System.Reflection;
using UnityEngine;

public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IEZDragDrop
{
    object Data { get; set; }
    GameObject gameObject { get; }
    Transform transform { get; }
    string name { get; }
}

public interface IUIObject : IEZDragDrop
{
}

[RequireComponent(typeof(MeshRenderer))]
public class SpriteRoot : MonoBehaviour
{
    Color m_color = Color.white;
    public Color color { get { return m_color; } set { SetColor(value); } }

    /// <summary>
    /// This stub writes the tint to the renderer's material; EZ GUI sprites instead carry their
    /// colour as vertex colours in their own mesh.
    /// </summary>
    public void SetColor(Color c) { m_color = c; renderer.material.color = c; }
    public void SetTexture(Texture2D tex) { renderer.material.mainTexture = tex; }
    // The kit's reset for reuse: back to the default tint.
    public virtual void Clear() { SetColor(Color.white); }
}

public abstract class AutoSpriteControlBase : SpriteRoot, IUIObject
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    protected EZValueChangedDelegate changeDelegate;
    protected bool m_controlIsEnabled = true;
    public object Data { get; set; }
    public virtual bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }

    public void SetValueChangedDelegate(EZValueChangedDelegate d) { changeDelegate = d; }
    public void AddValueChangedDelegate(EZValueChangedDelegate d) { changeDelegate += d; }
    public void RemoveValueChangedDelegate(EZValueChangedDelegate d) { changeDelegate -= d; }

    // Host-side click: what the kit does on a tap of an enabled control (a hidden control cannot be tapped).
    public void Press()
    {
        if (!controlIsEnabled || !gameObject.activeInHierarchy) return;
        if (changeDelegate != null) changeDelegate(this);
        if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke)) return;
        for (System.Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m != null) { m.Invoke(scriptWithMethodToInvoke, null); return; }
        }
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, HOVER, ACTIVE, DISABLED }
    CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;
    public CONTROL_STATE controlState { get { return m_ctrlState; } }

    public void SetControlState(CONTROL_STATE s) { m_ctrlState = s; }

    public override bool controlIsEnabled
    {
        get { return m_controlIsEnabled && m_ctrlState != CONTROL_STATE.DISABLED; }
        set { m_controlIsEnabled = value; SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
    }
}

public class UISlider : AutoSpriteControlBase
{
    public float Value;
}

public class UIPanelTab : AutoSpriteControlBase { }

public class UIPanel : MonoBehaviour { }

public class SpriteText : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public string Text { get { return text; } set { text = value; } }
    public Color Color { get { return color; } set { color = value; } }
}

public class UIScrollList : MonoBehaviour
{
    public UISlider slider;
    float scrollPos;

    public float ScrollPosition
    {
        get { return scrollPos; }
        set { scrollPos = value; if (slider != null) slider.Value = value; }
    }

    // Adds a copy of the prefab as a new item under the list.
    public GameObject CreateItem(GameObject prefab)
    {
        // Unlike EZ GUI, which also adds the new item to the list's items and lays it out in the
        // list, this stub only parents the copy under the list.
        GameObject item = Object.Instantiate(prefab);
        item.transform.parent = transform;
        return item;
    }
}
