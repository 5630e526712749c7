/*
 * Holds global settings and time helpers, plus a ControllerTable component that maps string keys
 * to GameObjects. getScreenWidth and getScreenHeight compute the UI's logical screen size from the
 * pixel aspect ratio and uiRoot.root.manualWidth, and each calls the other. ControllerTable builds
 * its dictionary lazily from the parallel serialized lists KeyList and ValueList, on Awake or on
 * first read of KeyValueMap. A table with a Name merges its entries, prefixed with that name, into
 * the dictionary of the nearest ancestor table that has no Name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Constance  {
	
	//控制iPhone5等长屏幕的问题，不修改1136的背景，让463以上的区域出现背景底图
	private const float _ScreenHeightH = 320f;
	private const float _ScreenHeightV = 568f;
	private const float _ScreenWidthm = 320f;


	/// <summary>
	/// In portrait (width / height below 1) with manualWidth set, the width is fixed at 640.
	/// Otherwise it is the logical height times the ratio, e.g. a 1920x1080 landscape screen gives
	/// 640 * 1.778 ≈ 1138.
	/// </summary>
	public static float getScreenWidth(){
		float ratio = (float)Screen.width/(float)Screen.height;
		if (ratio < 1 && uiRoot.root.manualWidth == true) { // 竖屏锁定宽度为640
			return 640;
		}
		return getScreenHeight() * ratio;
	}

	/// <summary>
	/// Portrait without manualWidth gives 568 * 2 = 1136, and portrait with manualWidth gives 640 /
	/// ratio (1080x1920: 640 / 0.5625 ≈ 1138). Anything else, a square screen included, gives 320 *
	/// 2 = 640. Each method calls the other only in a branch where the other returns directly, so
	/// they never loop.
	/// </summary>
	public static float getScreenHeight(){
		float rateHeight = _ScreenHeightH;
		float ratioY = (float)Screen.width / (float) Screen.height;
		if (ratioY < 1 && uiRoot.root.manualWidth == false) {
			rateHeight = _ScreenHeightV;
		} else if (ratioY < 1 && uiRoot.root.manualWidth == true) { // 竖屏锁定宽度为640
			return getScreenWidth() / ratioY;
		}
		return rateHeight * 2;
	}
		
	public static Dictionary<string, string> emptyDic = new Dictionary<string, string> ();

    //等待游戏加载窗口的等待时间。	
    public const float LoadingWindowWaitTime = 20f;

    //观看视频可以得到的游戏内货币数量
    public const int watchAdGetCoins = 10;

    //XXX次解锁解锁全页面广告
    public static int fullPageShowAdCount = 5;

    //每次解锁持续XXS
    public static int fullPageShowAdTime = 30;
    public static int fullPageShowAdTimeMax = 30;

    //广告缓存目录
    public static string adPicPath = Application.persistentDataPath + "/ads";
    public static string iconPicPath = Application.persistentDataPath + "/icons";

    /// <summary>
    /// 1 次方 2/3/4/5 次方 均为6元。
    /// </summary>
    public static List<int> btnpswcheck = new List<int>()
    { //1 次方 2/3/4/5 次方 均为6元。
        1,2,1,2,1,1,2,1,2,1
    };

    /// <summary>
    /// 25%走完5秒，   40%走完5-10秒。  55%走完10-15秒   65%(5秒)   75%(0秒)
    /// </summary>
    public const float sfAdShowRate = 0.1f;

    /// <summary>
    /// Gets the current timestamp
    /// </summary>
    /// <returns>The current time.</returns>
    public static double GetCurrentTime()
    {
        DateTime localNow = DateTime.Now;
        // The Unix epoch is converted to local time so that subtracting it from the local
        // DateTime.Now does not add the time zone offset.
        DateTime local70 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        return (localNow - local70).TotalSeconds;
    }

    public static double GetCurrentTimeMillsecond()
    {
        DateTime localNow = DateTime.Now;
        DateTime local70 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        return (localNow - local70).TotalMilliseconds;
    }

}


///<summary>
///替代<see cref="ControllerTable"/>，批量生成版本。
///对于列表以及循环中对象绑定推荐使用此版本。
///</summary>

[ExecuteInEditMode]
public class ControllerTable : MonoBehaviour
{
	public string Name;

	[SerializeField]public List<string> KeyList = new List<string>();
	[SerializeField]public List<GameObject> ValueList = new List<GameObject>();

	private Dictionary<string, GameObject> _KeyValueMap;
	/// <summary>
	/// Building on first read means GetValue also works when called before Awake.
	/// </summary>
	public Dictionary<string, GameObject> KeyValueMap
	{
		get
		{
			if (_KeyValueMap == null)
			{
				CookTable();
			}
			return _KeyValueMap;
		}
	}

	void Awake()
	{
		if(_KeyValueMap == null)
		{
			CookTable();
		}
	}

	public GameObject GetValue(string key)
	{
		if(KeyValueMap.ContainsKey(key))
			return KeyValueMap[key];
		return null;
	}

    /// <summary>
    /// Uses the root's own ControllerTable if it has one. Otherwise it falls back to a child found
    /// by FindChild with key, and returns null when there is none.
    /// </summary>
    public static GameObject GetObject(GameObject root,string key){

        ControllerTable table = root.GetComponent<ControllerTable>();
        if(table==null){

            Transform child = root.transform.FindChild(key);
            return child == null ? null : child.gameObject;
        }
        return table.GetValue(key);
    } 

	/// <summary>
	/// Walks up from the parent, passing over named tables, and returns the first table whose Name
	/// is null or empty. It returns null at the top of the hierarchy.
	/// </summary>
	ControllerTable FindRootTable()
	{
		Transform temp = transform.parent;
		while(temp != null)
		{
			ControllerTable table = temp.GetComponent<ControllerTable>();
			if (table != null)
			{
				if (string.IsNullOrEmpty(table.Name))//没有Name的表为总表。
				{
					return table;
				}
			}
			
			temp = temp.parent;
		}
		return null;
	}

	/// <summary>
	/// The root table is cooked first when needed, so that named entries land in its dictionary.
	/// Entries with an empty key or a null value are skipped, and pairing stops at the shorter
	/// list.
	/// </summary>
	void CookTable()
	{
		bool hasRootTable = false;
		if (!string.IsNullOrEmpty(Name))
		{
			ControllerTable rootTable = FindRootTable();
			if (rootTable != null)
			{
				if (rootTable._KeyValueMap == null)
				{
					rootTable.CookTable();
				}
				_KeyValueMap = rootTable._KeyValueMap;
				hasRootTable = true;
			}
			
		}

		if (_KeyValueMap == null)
		{
			_KeyValueMap = new Dictionary<string, GameObject>();
		}

		if (KeyList != null && ValueList != null)
		{
			int keyCount = KeyList.Count;
			int valueCount = ValueList.Count;
			for (int index = 0; index < keyCount && index < valueCount; ++index)
			{
				string key = KeyList[index];
				GameObject value = ValueList[index];
				if (!string.IsNullOrEmpty(key))
				{
					// For a table named Item with key Icon the stored key is Item:Icon. A named
					// table with no root table keeps plain keys in its own dictionary.
					string combineKey = hasRootTable ? (Name + ":" + key) : key;
					if (value == null)
					{
						//不存储值为null的控件
						continue;
					}
					// Dictionary.Add throws ArgumentException on a duplicate key, including the
					// same prefixed key coming from two tables that share one root.
					_KeyValueMap.Add(combineKey, value);
				}

			}
		}
		
	}
}
