using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 游戏状态基类: 管理本状态下的界面 (UIBoxBase). 每种界面只有一个, 第一次要时从
/// Resources "UI/界面类名" 加载并挂到画布下, 创建后是隐藏的, 由调用者 Show
/// </summary>
public class GameState
{
    private const string UI_PATH = "UI/{0}";

    public EGameMode pGameMode = EGameMode.UI;

    private Dictionary<Type, UIBoxBase> mUIPages = new Dictionary<Type, UIBoxBase>();

    public virtual void OnEnter()
    {
    }

    /// <summary>
    /// 离开状态时销毁本状态的所有界面
    /// </summary>
    public virtual void OnExit()
    {
        foreach (UIBoxBase page in mUIPages.Values)
        {
            if (page != null)
            {
                Object.Destroy(page.gameObject);
            }
        }
        mUIPages.Clear();
    }

    /// <summary>
    /// 场景加载完毕, 显示本状态的界面
    /// </summary>
    public virtual void FinishLoadingScene()
    {
    }

    /// <summary>
    /// 取得界面, 没有时创建 (隐藏). data 不为空时交给界面的 SetStateData, prePanel 是打开它的界面.
    /// 界面资源不存在时返回 null
    /// </summary>
    public T CreateAndGetUIPage<T>(object data = null, UIBoxBase prePanel = null) where T : UIBoxBase
    {
        T page = GetUIPage<T>();
        if (page == null)
        {
            string path = string.Format(UI_PATH, typeof(T).Name);
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("UI page not found: " + path);
                return null;
            }
            GameObject go = Object.Instantiate(prefab, UIManager.Instance.pCanvase.transform);
            go.name = typeof(T).Name;
            page = go.AddComponent<T>();
            mUIPages[typeof(T)] = page;
            // 创建时界面是打开的 (OnCreate 能取到子节点上的组件), 创建好后关掉, Show 时才打开
            page.Create();
            go.SetActive(false);
        }
        if (data != null)
        {
            page.SetStateData(data, prePanel);
        }
        return page;
    }

    /// <summary>
    /// 取得已创建的界面, 没有时返回 null
    /// </summary>
    public T GetUIPage<T>() where T : UIBoxBase
    {
        UIBoxBase page;
        if (mUIPages.TryGetValue(typeof(T), out page) && page != null)
        {
            return page as T;
        }
        return null;
    }

    /// <summary>
    /// 界面被删除后从本状态中去掉, 下次 CreateAndGetUIPage 重新创建
    /// </summary>
    public void RemoveUIPage(UIBoxBase page)
    {
        Type type = page.GetType();
        UIBoxBase cur;
        if (mUIPages.TryGetValue(type, out cur) && cur == page)
        {
            mUIPages.Remove(type);
        }
    }
}
