using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the UI panels, which are indexed by PanelType. Open panels form a stack: a
/// panel opened over others leaves them active, and Back closes the top one.
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    public List<GameObject> panels = new List<GameObject>();

    private Stack<GameObject> openPanels = new Stack<GameObject>();

    protected override void Awake()
    {
        base.Awake();
        OpenPanel((int)PanelType.Main, true);
    }

    /// <summary>
    /// 打开界面：closeOthers为true时先关闭所有已打开的界面，为false时叠加在已打开的界面之上
    /// </summary>
    public void OpenPanel(int type, bool closeOthers)
    {
        if (closeOthers)
        {
            while (openPanels.Count > 0)
            {
                openPanels.Pop().SetActive(false);
            }
        }
        panels[type].SetActive(true);
        openPanels.Push(panels[type]);
    }

    /// <summary>
    /// 关闭最上层的界面
    /// </summary>
    public void Back()
    {
        if (openPanels.Count > 0)
        {
            openPanels.Pop().SetActive(false);
        }
    }
}
