/*
 * A singleton MonoBehaviour that runs scheduled callbacks every frame and after time delays, and
 * also runs one-shot hooks at the next OnGUI or at the end of the frame. Update calls Init once,
 * sends the Escape key to BackKeyManager, then runs the per-frame callbacks before the delayed
 * ones. Both schedulers hold additions and removals in side collections and apply them at the
 * start of the next pass. Because of this, callbacks can register or cancel entries while the
 * schedulers are iterating. Every static method goes through Instance, so none of them can be
 * called before Awake has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using static uiTools;
using funcTools;

[ExecuteInEditMode]
public class AppMain : MonoBehaviour {

    /// <summary>
    /// Set in both Awake and Start. The static methods dereference it, so any call made before
    /// Awake throws NullReferenceException.
    /// </summary>
    public static AppMain Instance = null;

    /// <summary>
    /// Makes Init run once, on the first Update rather than in Start.
    /// </summary>
    bool inited = false;

    public long LoginTime = 0;

    //触发器回调
    bool grab = false;
    /// <summary>
    /// Read by OnGUI only while grab is true, then cleared after it runs.
    /// </summary>
    uiTools.Callback grabCallback = null;
    /// <summary>
    /// Static, and combined across calls until WaitForEndOfFrameEvent runs it.
    /// </summary>
    static uiTools.Callback wdeofCallback = null;

    //帧调用 逻辑Update调用
    Dictionary<int, uiTools.Callback> updateCallBacks = new Dictionary<int, uiTools.Callback>();
    /// <summary>
    /// Ids waiting to be purged from updateCallBacks at the start of the next _HandleUpdateFuncs.
    /// </summary>
    List<int> updateRemoveIds = new List<int>();
    /// <summary>
    /// New callbacks wait here until the next pass merges them into updateCallBacks.
    /// </summary>
    Dictionary<int, uiTools.Callback> updateCallBackAdds = new Dictionary<int, uiTools.Callback>();

    //延时调用
    Dictionary<int, _InvokeItem> invokeCallBacks = new Dictionary<int, _InvokeItem>();
    /// <summary>
    /// Same staging as for updates. Invoke removals queued during a pass are applied on the next
    /// frame.
    /// </summary>
    List<int> invokeRemoveIds = new List<int>();
    Dictionary<int, _InvokeItem> invokeCallBackAdds = new Dictionary<int, _InvokeItem>();

    void Start()
    {
        Instance = this;

        //初始化登录时间
        LoginTime = UserData.GetTime();

        // Clears lock slot 0 on every start.
        if (UserData.IsHookLocked(0))
        {
            UserData.SetHookLockState(0, false);
        }
        if (UserData.IsLineLocked(0))
        {
            UserData.SetLineLockState(0, false);
        }

        OnApplicationPause(false);
    }

    void Update()
    {

        if (!inited)
        {
            Init();
        }

        //返回键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackKeyManager.callEvnet();
        }

        // Per-frame callbacks always run before the delayed callbacks in the same frame.
        _HandleUpdateFuncs();
        _HandleInvokeFuncs();
    }

    void Awake()
    {
        Instance = this;
        Application.targetFrameRate = 30;

        Logs.m_Level = Logs.Level.Log;
        Logs.m_enableDebug = false;
    }

    void Init()
    {
        inited = true;
        LoadingWindow.Show();
        
    }


    void OnDestroy()        
    {
    }

    void OnApplicationPause(bool pause)
    {
    }

    void OnApplicationQuit()
    {
        OnApplicationPause(true);
    }
    #region UpdateManager
    /// <summary>
    /// 添加帧调用
    /// </summary>
    /// <param name="callback">委托函数</param>
    /// <returns></returns>
    public static int AddUpdateFunc(uiTools.Callback callback)
    {
        //获取一个空InvokeID
        Dictionary<int, int> currentIndex = new Dictionary<int, int>();
        // Keys from the active and pending sets are merged so the new id clashes with neither. A
        // removed id stays a key in updateCallBacks until it is purged, so it is not handed out
        // again before that.
        foreach (int i in Instance.updateCallBacks.Keys)
        {
            currentIndex[i] = i;
        }
        foreach (int j in Instance.updateCallBackAdds.Keys)
        {
            currentIndex[j] = j;
        }
        int emptyId = funcTools.FuncTools.GetIntDictionaryEmptyId<int>(currentIndex);

        //生成新InvokeID, 加入预添加
        Instance.updateCallBackAdds[emptyId] = callback;

        return emptyId;
    }

    /// <summary>
    /// 删除帧调用
    /// </summary>
    /// <param name="upId">调用ID</param>
    public static void RemoveUpdateFunc(int upId)
    {
        // Cancels a callback that is still pending. For such an id, the purge's indexer assignment
        // adds the key and then removes it, which does not throw. If the id is reused before the
        // next pass, the purge runs before the merge, so the new entry survives.
        Instance.updateCallBackAdds.Remove(upId);
        Instance.updateRemoveIds.Add(upId);
    }

    /// <summary>
    /// 替换帧调用函数
    /// </summary>
    /// <param name="upId">帧调用ID</param>
    /// <param name="callback">新调用函数</param>
    public static void ChangeUpdateFunc(int upId, uiTools.Callback callback)
    {
        // An id found in neither dictionary is written into the pending set and becomes a new
        // callback.
        Dictionary<int, uiTools.Callback> callbacks = Instance.updateCallBacks.ContainsKey(upId) ? Instance.updateCallBacks : Instance.updateCallBackAdds;
        callbacks[upId] = callback;
    }

    /// <summary>
    /// 帧调用函数 用于帧调用管理 一般不用自己调用 （帧调用）
    /// </summary>
    void _HandleUpdateFuncs()
    {
        if (updateRemoveIds.Count > 0) //移除
        {
            foreach (int rId in updateRemoveIds)
            {
                //确保释放
                updateCallBacks[rId] = null;
                updateCallBacks.Remove(rId);
            }
            updateRemoveIds.Clear();
        }
        if (updateCallBackAdds.Keys.Count > 0) //添加
        {
            foreach (int aId in updateCallBackAdds.Keys)
            {
                updateCallBacks[aId] = updateCallBackAdds[aId];
            }
            updateCallBackAdds.Clear();
        }
        // Loops over a copy of the keys, because ChangeUpdateFunc called from a callback can write
        // into updateCallBacks during the loop.
        foreach (int upId in new List<int>(updateCallBacks.Keys)) //更新
        {
            uiTools.Callback upCallback = updateCallBacks[upId];
            if (upCallback != null)
            {
                upCallback();
            }
        }
    }
    #endregion

    #region 延时调用
    /// <summary>
    /// 执行一次延时
    /// </summary>
    /// <param name="callback">延时委托</param>
    /// <param name="delay">延时时间</param>
    /// <returns></returns>
    public static int AddInvokeFunc(float delay, uiTools.Callback callback)
    {
        //获取一个空InvokeID
        Dictionary<int, int> currentIndex = new Dictionary<int, int>();
        foreach (int i in Instance.invokeCallBacks.Keys)
        {
            currentIndex[i] = i;
        }
        foreach (int j in Instance.invokeCallBackAdds.Keys)
        {
            currentIndex[j] = j;
        }
        int emptyId = funcTools.FuncTools.GetIntDictionaryEmptyId<int>(currentIndex);

        //生成新InvokeID, 加入预添加
        _InvokeItem func = new _InvokeItem(emptyId, delay, Constance.GetCurrentTime(), callback);
        Instance.invokeCallBackAdds[emptyId] = func;

        return emptyId;
    }

    /// <summary>
    /// 延时多次
    /// </summary>
    /// <param name="callback">回调</param>
    /// <param name="delay">每次延时</param>
    /// <param name="repeatCount">重复次数 0为无数次</param>
    /// <returns></returns>
    public static int AddInvokeFunc(float delay, uiTools.Callback callback, int repeatCount)
    {
        //获取一个空InvokeID
        Dictionary<int, int> currentIndex = new Dictionary<int, int>();
        foreach (int i in Instance.invokeCallBacks.Keys)
        {
            currentIndex[i] = i;
        }
        foreach (int j in Instance.invokeCallBackAdds.Keys)
        {
            currentIndex[j] = j;
        }
        int emptyId = funcTools.FuncTools.GetIntDictionaryEmptyId<int>(currentIndex);

        //生成新InvokeID, 加入预添加
        _InvokeItem func = new _InvokeItem(emptyId, delay, Constance.GetCurrentTime(), callback, repeatCount);
        Instance.invokeCallBackAdds[emptyId] = func;

        return emptyId;
    }

    /// <summary>
    /// 增加循环延时
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="delay"></param>
    /// <param name="repeatCount"></param>
    /// <returns></returns>
    public static int AddInvokeFuncRepeat(float delay, uiTools.Callback callback, int repeatCount = 0)
    {
        //获取一个空InvokeID
        Dictionary<int, int> currentIndex = new Dictionary<int, int>();
        foreach (int i in Instance.invokeCallBacks.Keys)
        {
            currentIndex[i] = i;
        }
        foreach (int j in Instance.invokeCallBackAdds.Keys)
        {
            currentIndex[j] = j;
        }
        int emptyId = funcTools.FuncTools.GetIntDictionaryEmptyId<int>(currentIndex);

        //生成新InvokeID, 加入预添加
        _InvokeItem func = new _InvokeItem(emptyId, delay, Constance.GetCurrentTime(), callback, repeatCount);
        Instance.invokeCallBackAdds[emptyId] = func;

        return emptyId;
    }

    /// <summary>
    /// Works like RemoveUpdateFunc: the id is dropped from the pending set and purged from
    /// invokeCallBacks on the next pass.
    /// </summary>
    public static void RemoveInvokeFunc(int upId)
    {
        Instance.invokeCallBackAdds.Remove(upId);
        Instance.invokeRemoveIds.Add(upId);
    }

    public static void ResetInvokeFuncTime(int upId)
    {
        Dictionary<int, _InvokeItem> items = Instance.invokeCallBacks.ContainsKey(upId) ? Instance.invokeCallBacks : Instance.invokeCallBackAdds;
        // Restarts the countdown from now. An id found in neither dictionary throws
        // KeyNotFoundException.
        items[upId].startTime = Constance.GetCurrentTime();
    }

    public static void ChangeInvokeFunc(int upId,uiTools.Callback callback)
    {
        Dictionary<int, _InvokeItem> items = Instance.invokeCallBacks.ContainsKey(upId) ? Instance.invokeCallBacks : Instance.invokeCallBackAdds;
        // Replaces only the callback. The timing and repeat count of the item are kept.
        items[upId].callback = callback;
    }

    void _HandleInvokeFuncs()
    {

        //子函数调用处理
        if (invokeRemoveIds.Count > 0)
        {
            foreach (int rId in invokeRemoveIds)
            {
                //确保释放
                invokeCallBacks[rId] = null;
                invokeCallBacks.Remove(rId);
            }
            invokeRemoveIds.Clear();
        }
        if (invokeCallBackAdds.Keys.Count > 0)
        {
            foreach (int aId in invokeCallBackAdds.Keys)
            {
                invokeCallBacks[aId] = invokeCallBackAdds[aId];
            }
            invokeCallBackAdds.Clear();
        }
        // Iterating the live dictionary is possible because RemoveInvokeFunc only touches
        // invokeCallBackAdds and invokeRemoveIds, never invokeCallBacks itself.
        foreach (int upId in invokeCallBacks.Keys)
        {
            _InvokeItem upItem = invokeCallBacks[upId];
            bool UpResult = upItem.Invoke();
            if (UpResult)
            {
                // The finished item still sits in invokeCallBacks until the purge on the next
                // frame. Invoke is called on it once more then, and may fire it again.
                RemoveInvokeFunc(upId);
            }
        }
    }

    class _InvokeItem
    {
        public int id;
        public float delay;
        public double startTime;
        public int nowRepeat = 0;
        public uiTools.Callback callback;

        public int repeatCount = 1;

        public _InvokeItem(int _id,float _delay,double _startTime,uiTools.Callback _callback,int _repeatCount = 1)
        {
            id = _id;
            delay = _delay;
            startTime = _startTime;
            callback = _callback;
            repeatCount = _repeatCount;
        }

        public bool Invoke()
        {
            // Example: with delay 2 and startTime 10, the item fires once the time reaches 12.
            // startTime is then reset to the firing time, so any lateness of the frame carries
            // into the next interval.
            if (Constance.GetCurrentTime() >= startTime + delay)
            {
                //执行
                if (callback != null)
                {
                    callback();
                }
                
                //计数
                startTime = Constance.GetCurrentTime();
                nowRepeat++;

                // Example: with repeatCount 3, the item returns true on its third firing. With 0
                // the check is skipped, so it never reports done.
                if (repeatCount != 0 && nowRepeat >= repeatCount)
                {
                    return true;
                }
            }
            return false;
        }

    }
    #endregion

    #region 触发器
    void OnGUI()
    {
        // OnGUI can run several times per frame. grab limits the callback to the first call after
        // it is set.
        if (grab)
        {
            if (grabCallback != null)
            {
                grabCallback();
                grabCallback = null;
            }
            grab = false;
        }
    }

    public static void AddOnGUICallback(uiTools.Callback callb) {
        // += combines every callback added before the next OnGUI, and they all run together once.
        Instance.grabCallback += callb;
        Instance.grab = true;
    }

    static IEnumerator WaitForEndOfFrameEvent()
    {
        yield return new WaitForEndOfFrame();
        // Each registration starts its own coroutine. The first one to resume runs the combined
        // delegate and nulls it, so later ones find nothing to run.
        if (wdeofCallback != null)
        {
            wdeofCallback();
            wdeofCallback = null;
        }
    }

    public static void AddOnWaitForEndOfFrameCallback(uiTools.Callback callb)
    {
        wdeofCallback += callb;
        // StartCoroutine needs a MonoBehaviour, so this goes through Instance even though the
        // callback field is static.
        Instance.StartCoroutine(WaitForEndOfFrameEvent());
    }
    #endregion
}
