/*
 * Picks display resolutions from the monitor's modes and the desktop size. The static constructor
 * caps Max_Width and Max_Height at 1920x1080 or the desktop size, whichever is smaller. It then
 * builds a width-sorted list of full-screen modes that share the desktop's aspect ratio; this list
 * feeds the key lookup, the level lookup and MaxResolutionValue. Window sizes come from the
 * desktop size scaled to about five sixths and then fitted inside the caps. All state is static
 * and filled once, so later mode changes are not picked up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ResolutionManager
{
    private const int MAX_WIDTH = 1920;

    private const int MAX_HEIGHT = 1080;

    /// <summary>
    /// Scale for windowed mode, roughly 5/6 of the desktop in each axis.
    /// </summary>
    private const float WindowModeScale = 0.83333f;

    public static int Max_Width;
    public static int Max_Height;

    public static ResolutionValue MinResolutionValue;

    //分辨率 key(宽x高) -> 分辨率
    private static Dictionary<string, ResolutionValue> m_DictKeyToResolution = new Dictionary<string, ResolutionValue>();
    //按清晰度等级存储分辨率 key
    private static Dictionary<int,string> m_DictLevelToResolution = new Dictionary<int, string>();

    //分辨率列表中的最大分辨率
    public static ResolutionValue MaxResolutionValue
    {
        get
        {
            // The largest entry is computed once and cached in the nullable field; later reads
            // return the cached copy.
            if (_maxResolutionValue == null)
            {
                int Count = m_ListFullScreenResolutionNames.Count;
                // An empty list means the first build stopped on an invalid desktop size, so it is
                // retried here; if the list is still empty, indexing at Count - 1 throws.
                if(Count==0)
                {
                    InitDictResolution();
                    Count = m_ListFullScreenResolutionNames.Count;
                }
                string maxResolutionKey = m_ListFullScreenResolutionNames[Count - 1];
                if (m_DictKeyToResolution.ContainsKey(maxResolutionKey))
                {
                    ResolutionValue Rv = m_DictKeyToResolution[maxResolutionKey];
                    _maxResolutionValue = Rv;
                }
                else
                {
                    throw new System.Exception("Get MaxResolution Failed");
                }
            }
            return (ResolutionValue)_maxResolutionValue;
        }
    }

    private static ResolutionValue? _maxResolutionValue;

    //分辨率是否初始化
    private static bool IsInitDictResolution = false;

    //全屏分辨率列表
    private static List<string> m_ListFullScreenResolutionNames = new List<string>();

    static ResolutionManager()
    {
        
        ResolutionValue systemRv = GetSystemScreenSize();
        int width = systemRv.Width;
        int height = systemRv.Height;
        Max_Width = width < MAX_WIDTH ? width : MAX_WIDTH;
        Max_Height = height < MAX_HEIGHT ? height : MAX_HEIGHT;
        InitDictResolution();
    }

    //初始化包含分辨率列表
    public static void InitDictResolution()
    {
        // The flag is set only at the end, so a call that returned early on an invalid desktop
        // size is retried by the next call.
        if (IsInitDictResolution)
            return;

        ResolutionValue systemRv = GetSystemScreenSize();
        if (!systemRv.IsValid())
        {
            if(! Application.isEditor)
                Debug.Log("Resolution Not Valid");
            return;
        }

        List<Vector2> sizelist = DisplaySettings.GetAllResolution();
        // Example: a 1920x1080 desktop gives ratio 1.778. Modes 1280x720, 1600x900 and 1920x1080
        // pass; 1280x1024 (ratio 1.25) and 2560x1440 (too wide) are dropped. Sorted by width, LOW
        // is 1280x720, RECOMMENDED at index 3/2 = 1 is 1600x900, and HIGH is 1920x1080.
        float ratio = (float)systemRv.Width / (float)systemRv.Height;
        for (int i = 0; i < sizelist.Count; i++)
        {
            int w = (int)sizelist[i].x;
            int h = (int)sizelist[i].y;
            float r = (float)w / (float)h;
            // Approximately keeps modes whose ratio differs from the desktop's only by float
            // rounding in the division.
            if (w <= MAX_WIDTH && Mathf.Approximately(ratio, r))
            {
                addResolutionValue(w, h);
            }
        }
        if (m_ListFullScreenResolutionNames.Count == 0)
            addResolutionValue(systemRv);
        // LOW is the narrowest, RECOMMENDED the middle entry, HIGH the widest; with no matching
        // mode the desktop size is the only entry.
        m_DictLevelToResolution.Add((int)ResolutionLevel.LOW, m_ListFullScreenResolutionNames[0]);
        m_DictLevelToResolution.Add((int)ResolutionLevel.RECOMMENDED, m_ListFullScreenResolutionNames[m_ListFullScreenResolutionNames.Count/2]);
        m_DictLevelToResolution.Add((int)ResolutionLevel.HIGH, m_ListFullScreenResolutionNames[m_ListFullScreenResolutionNames.Count-1]);
        IsInitDictResolution = true;
    }

    private static void addResolutionValue(int width,int height)
    {
        ResolutionValue Rv = new ResolutionValue(width, height);
        string key = width + "x" + height;
        Rv.Key = key;
        // Duplicate sizes are ignored; the list is re-sorted after each insert so it stays ordered
        // by width.
        if (!m_DictKeyToResolution.ContainsKey(key))
        {
            m_DictKeyToResolution.Add(key, Rv);
            m_ListFullScreenResolutionNames.Add(key);
            m_ListFullScreenResolutionNames.Sort(CompareTwoRVKey);          
        }

    }

    private static int CompareTwoRVKey(string rv1, string rv2)
    {
        // Only the width before 'x' is compared, so keys must keep the "WxH" form built in
        // addResolutionValue.
        int widthA = int.Parse(rv1.Split('x')[0]);
        int widthB = int.Parse(rv2.Split('x')[0]);
        if (widthA >= widthB)
            return 1;
        else
            return -1;
    }

    private static void addResolutionValue(ResolutionValue rv)
    {
        addResolutionValue(rv.Width, rv.Height);
    }

    // 获取当前所有分辨率的集合
    public static List<string> GetResolutionKeys()
    {
        // Returns the internal list itself, so callers see later additions and can change it.
        return m_ListFullScreenResolutionNames;
    }

    // 获取系统分辨率
    public static ResolutionValue GetSystemScreenSize()
    {
        int width = DisplaySettings.GetCurrentScreenSize(DisplaySettings.SM_CXSCREEN);
        int height = DisplaySettings.GetCurrentScreenSize(DisplaySettings.SM_CYSCREEN);
        ResolutionValue rv = new ResolutionValue(width, height);
        rv.Key = rv.Width + "x" + rv.Height;
        return rv;
    }

    // 获取最佳窗体分辨率
    public static ResolutionValue GetSuitableWindowResolution()
    {
        ResolutionValue systemRv = GetSystemScreenSize();
        // Example: a 2560x1440 desktop scales to 2133x1199; CheckResolution then caps the width at
        // 1920 while keeping the ratio, giving 1920x1079.
        int width = (int)(systemRv.Width * WindowModeScale);
        int height = (int)(systemRv.Height * WindowModeScale);
        CheckResolution(ref width,ref height);
        ResolutionValue rv = new ResolutionValue(width, height);
        return rv;
    }

    //分辨率检查
    private static void CheckResolution(ref int width,ref int height)
    {
        float ratio = (float)width / (float)height;
        Debug.LogError(string.Format("1 w:{0} h:{1} r:{2}", width, height, ratio));
        // Width is capped first, then height; the ratio comes from the input so both steps keep
        // the shape, and the integer casts can shave off a pixel.
        if (width > Max_Width)
        {
            width = Max_Width;
            height = (int)(width / ratio);
        }
        Debug.LogError(string.Format("2 w:{0} h:{1} r:{2}",width,height, ratio));
        if (height > Max_Height)
        {
            height = Max_Height;
            width = (int)(height * ratio);
        }
        Debug.LogError(string.Format("3 w:{0} h:{1} r:{2}", width, height, ratio));
    }

    /// <summary>
    /// 检查分辨率是否符合规范
    /// </summary>
    public static bool CheckValidResolution(ResolutionValue Rv, bool bFullScreen)
    {
        if (!Rv.IsValid())
        {
            return false;
        }
        // A window must be strictly smaller than the caps in both axes, so a 1920x1080 window
        // fails against 1920x1080 caps; full screen only needs a positive size.
        if (!bFullScreen)
        {
            int width = Rv.Width;
            int height = Rv.Height;
            if (width >= Max_Width || height >= Max_Height)
            {
                return false;
            }
        }
        return true;
    }

    public static ResolutionValue GetResolutionValue(string Key)
    {
        // If the dictionary is still empty after init, the default 0x0 value with a null Key is
        // returned, which IsValid reports as invalid.
        if (m_DictKeyToResolution.Count == 0) InitDictResolution();
        ResolutionValue rv = new ResolutionValue();
        if (m_DictKeyToResolution.Count > 0)
        {
           
            if (m_DictKeyToResolution.ContainsKey(Key))
            {
                rv = m_DictKeyToResolution[Key];
            }
            else
            { 
                // Unknown keys fall back to the current desktop size rather than failing.
                rv = GetSystemScreenSize(); 
            }
        }

        return rv;
    }
    //获取对应等级的分辨率
    public static string GetResolutionByLevel(int ResolutionLevel)
    {
        // Levels with no entry fall back to the entry stored under level key 0.
        if (m_DictLevelToResolution.ContainsKey(ResolutionLevel))
        {
            return m_DictLevelToResolution[ResolutionLevel];
        }
        else
        {
            return m_DictLevelToResolution[0];
        }        
    }
}
