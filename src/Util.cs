/*
 * Static helpers for a Unity client: UI hit tests through EventSystem raycasts, Base64 text and
 * byte-length substring cutting, map point packing and info-panel placement, duration and
 * timestamp conversion, reflection-driven sorting, world-to-UI position mapping, table-driven
 * level values and splitting IDs into decimal digit groups. The methods are independent and share
 * no state except the cached device ID field and its PlayerPrefs entry. Many read scene state at
 * call time (EventSystem.current, Camera.main, MainCamera, named GameObjects), so they belong on
 * Unity's main thread with those objects present. MakeMapPointPos and GetMapPointPos are an
 * encode/decode pair, as are GetBase64FromString and GetStringFromBase64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Common.Base;
using Common.Utils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Util
{
    /// <summary>
    /// Legacy ICertificatePolicy implementation that ServicePointManager can hold; it passes a
    /// certificate only when the reported problem code is 0.
    /// </summary>
    internal class AcceptAllCertificatePolicy : ICertificatePolicy
    {
        public AcceptAllCertificatePolicy()
        {
        }

        public bool CheckValidationResult(ServicePoint sPoint,
                X509Certificate cert, WebRequest wRequest, int certProb)
        {
            return certProb == 0;
        }
    }

    #region tempmath

    /// <summary>
    /// Component-wise product, e.g. (1,2,3) and (4,5,6) give (4,10,18); same result as
    /// Vector3.Scale.
    /// </summary>
    public static Vector3 MultiplyVectors(Vector3 v1, Vector3 v2)
    {
        return new Vector3(v1.x*v2.x, v1.y*v2.y, v1.z*v2.z);
    }

	/// <summary>
	/// Whole minutes and leftover seconds, each floored and padded to two digits, e.g. 125.7 gives
	/// "02:05"; 6000 seconds or more gives a three-digit minute part.
	/// </summary>
	public static string FormatTimeMMSS(float seconds)
	{
        int minutes = Mathf.FloorToInt(seconds / 60F);
		string returnValue = minutes.ToString("D2") + ":" + Mathf.FloorToInt(seconds - minutes * 60).ToString("D2");
		return returnValue;
	}

    #endregion

    /// <summary>
    /// 判断鼠标点是否在UI上并且点到的UI不在exclude数组中
    /// </summary>
    /// <param name="touchPos"></param>
    /// <param name="excludeArray"></param>
    public static bool IsPointerOverUIObjectWithExclude(Vector2 touchPos, GameObject[] excludeArray)
    {
        PointerEventData tempEventData = new PointerEventData(EventSystem.current);
        tempEventData.position = touchPos;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(tempEventData, raycastResults);
        // With no exclude array any hit is enough; with no hits the loop below runs zero times and
        // the result is false.
        if (excludeArray == null && raycastResults.Count > 0)
        {
            return true;
        }
        bool isCanClick = true;
        for (int i = 0; i < raycastResults.Count; i++)
        {
            isCanClick = true;
            for (int j = 0; j < excludeArray.Length; j++)
            {
                // Null entries in the exclude array are skipped rather than treated as excluding
                // anything.
                if (excludeArray[j] == null)
                {
                    continue;
                }
                if (raycastResults[i].gameObject.transform.IsChildOf(excludeArray[j].transform))
                {
                    isCanClick = false;
                    break;
                }
            }
            if (isCanClick)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Values for later levels are derived from the level-1 row: the row ID is tempheroID with its
    /// last two digits replaced by 01, and the level is those last two digits. E.g. tempheroID 1203
    /// reads row 1201 and returns origin + coefficient * 2. Digit == -1 means "truncate to a
    /// multiple of ten" instead of rounding to Digit decimals.
    /// </summary>
    public static double GetCoefficientConversionResult(TableInfo info, int tempheroID, float coefficient, int Digit, string content, string contentType)
    {
        float NumberOrigin = 0;
        // Any contentType other than "int" or "float" leaves NumberOrigin at 0, so the result is
        // built from 0.
        switch (contentType)
        {
            case "int":
                NumberOrigin = info.GetInt(tempheroID - tempheroID % 100 + 1, content);
                break;
            case "float":
                NumberOrigin = info.GetFloat(tempheroID - tempheroID % 100 + 1, content);
                break;
        }
        if (tempheroID % 100 == 1)
        {
            if (Digit == -1)
            {
                // Integer division drops the ones digit, e.g. a base value of 57 returns 50.
                return ((int)NumberOrigin / 10) * 10;
            }
            else
            {
                return NumberOrigin;
            }
        }
        else
        {
            if (Digit != -1)
            {
                return Math.Round(NumberOrigin + coefficient * (tempheroID % 100 - 1), Digit);
            }
            else
            {
                return ((int)(NumberOrigin + coefficient * (tempheroID % 100 - 1)) / 10) * 10;
            }
        }
    }

    /// <summary>
    /// Reports any hit from EventSystem.current's raycasters at the point, whichever UI object it
    /// is.
    /// </summary>
    public static bool IsPointerOverUIObject(Vector2 touchPos)
    {
        PointerEventData tempEventData = new PointerEventData(EventSystem.current);
        tempEventData.position = touchPos;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(tempEventData, raycastResults);
        return (raycastResults.Count > 0);
    }

    /// <summary>
    /// Only an exact match on UIGO counts; a hit on one of its children returns false (see
    /// IsPointerClickUIObjectOrChild for the subtree version).
    /// </summary>
    public static bool IsPointerClickUIObject(Vector2 touchPos, GameObject UIGO)
    {
        PointerEventData tempEventData = new PointerEventData(EventSystem.current);
        tempEventData.position = touchPos;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(tempEventData, raycastResults);
        for (int i = 0; i < raycastResults.Count; i++)
        {
            if (raycastResults[i].gameObject == UIGO)
            {
                return true;
            }
        }
        return false;
    }

    #region String与二进制操作

    /// <summary>
    /// 从Base64的字符串返回UTF8字符串。
    /// </summary>
    /// <param name="strPath"></param>
    public static string GetStringFromBase64(string strPath)
    {
        string retString = string.Empty;
        // 将'$'替换成'='。
        strPath = strPath.Replace('$', '=');

        if (strPath == string.Empty)
        {
            return string.Empty;
        }
        char[] base64CharArray = strPath.ToCharArray();

        // Malformed Base64 or bad length is caught here: the error is logged and an empty string
        // is returned.
        try
        {
            byte[] binaryArray = Convert.FromBase64CharArray(base64CharArray, 0, base64CharArray.Length);
            retString = new UTF8Encoding().GetString(binaryArray);
        }
        catch
        {
            GLogger.LogErrInfo("devuser", "解析Base64异常");
        }

        return retString;
    }

    /// <summary>
    /// 把UTF8编码字符串转成Base64编码的字符串。
    /// </summary>
    /// <param name="strPath"></param>
    public static string GetBase64FromString(string strPath)
    {
        // Base64 uses 4 chars per 3 input bytes, rounded up, e.g. 5 UTF-8 bytes give ceil(5/3)*4 =
        // 8 chars including one '=' pad.
        byte[] binaryArray = new UTF8Encoding().GetBytes(strPath);

        int base64ArrayLength = (int)(Math.Ceiling(binaryArray.Length / 3d) * 4);
        char[] base64CharArray = new char[base64ArrayLength];

        Convert.ToBase64CharArray(binaryArray, 0, binaryArray.Length, base64CharArray, 0);

        string base64String = new string(base64CharArray);
        // 将'='替换成'$'。
        base64String = base64String.Replace('=', '$');

        return base64String;
    }

    /// <summary>
    /// 截取某个字符串中的子串
    /// </summary>
    /// <param name="str">要被截取的字符串</param>
    /// <param name="startIndex">截取的起始位置</param>
    /// <param name="len">截取的长度</param>
    public static string CutStringByte(string str, int startIndex, int len)
    {
        if (str == null || str.Trim() == string.Empty)
        {
            return string.Empty;
        }
        if (startIndex < 0)
        {
            GLogger.LogErrInfo("devuser", "起始索引不能小于0");
            return str;
        }
        if (len < 1)
        {
            GLogger.LogErrInfo("devuser", "索引长度不能小于1");
            return string.Empty;
        }
        //将实际字节数小于筛选长度时将实际长度返回，不做截取处理
        if (Encoding.UTF8.GetByteCount(str) < startIndex + 1 + len)
        {
            return str;
        }

        List<int> list = new List<int>();
        for (int i = 0; i < str.Length; i++)
        {
            // Bytes per char, counted char by char; list[k] is the UTF-8 length of str[k].
            int strLength = System.Text.Encoding.UTF8.GetByteCount(str[i].ToString());
            list.Add(strLength);
        }
        int sum = 0;
        int firstIndex = 0;
        int endIndex = 0;

        int ytemp = 0;
        // Finds the first char that starts at or after startIndex: a char that begins exactly at
        // startIndex is kept, one straddling it is skipped.
        for (int j = 0; j < list.Count; j++)
        {
            sum += list[j];
            if (startIndex < sum)
            {
                if (sum - startIndex - list[j] == 0)
                {
                    firstIndex = j;
                }
                else
                {
                    firstIndex = j + 1;
                }
                break;
            }
        }
        // Finds the last char that ends at or before startIndex + len; a char straddling the end
        // boundary is dropped, giving i - 1.
        for (int i = 0; i < list.Count; i++)
        {
            ytemp += list[i];
            if (startIndex + len <= ytemp)
            {
                if (ytemp - startIndex - len == 0)
                {
                    endIndex = i;
                }
                else
                {
                    endIndex = i - 1;
                }
                break;
            }
        }
        // A non-positive count means no whole char fits in the byte window.
        if ((endIndex - firstIndex + 1) > 0)
        {
            return str.Substring(firstIndex, endIndex - firstIndex + 1);
        }
        else
        {
            GLogger.LogErrInfo("devuser", "索引长度不能小于1");
            return string.Empty;
        }
    }

    #endregion


    /// <summary>
    /// 判断点击坐标是否是UI或UI的子对象
    /// </summary>
    public static bool IsPointerClickUIObjectOrChild(Vector2 touchPos, Transform tempTransform)
    {
        PointerEventData tempEventData = new PointerEventData(EventSystem.current);
        tempEventData.position = touchPos;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(tempEventData, raycastResults);
        for (int i = 0; i < raycastResults.Count; i++)
        {
            if (raycastResults[i].gameObject.transform.IsChildOf(tempTransform))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only Android and iOS players return true; the editor and desktop builds return false even
    /// with touch input.
    /// </summary>
    public static bool IsOnTouchDevice()
    {
        return Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// 获取设备ID
    /// </summary>
    private static string mMyDeviceId = string.Empty;
    /// <summary>
    /// Once a non-empty ID is stored in PlayerPrefs it is returned on every later call without
    /// asking the SDK again.
    /// </summary>
    public static string GetDeviceId()
    {
        if (PlayerPrefs.HasKey("MY_DEVICE_ID_SAVE_KEY"))
        {
            mMyDeviceId = PlayerPrefs.GetString("MY_DEVICE_ID_SAVE_KEY");
        }
        else
        {
            // mMyDeviceId is static and keeps its value between calls; it is overwritten here only
            // when an SDK interface exists.
            if (SDKFactory.GetInterface != null)
            {
                mMyDeviceId = SDKFactory.GetInterface.GetDeviceID();
            }
            // "not found" is returned but not saved, unlike a real ID, which is persisted below.
            if (string.IsNullOrEmpty(mMyDeviceId))
            {
                mMyDeviceId = "not found";
            }
            else
            {
                PlayerPrefs.SetString("MY_DEVICE_ID_SAVE_KEY", mMyDeviceId);
            }
        }
        return mMyDeviceId;
    }

    // 获取amid值作为新的设备码
    public static string GetAdVertisingID()
    {
        // Starting value only; it is replaced by whatever the Android activity's adVertisingID
        // method returns. This path uses AndroidJavaClass, so it needs an Android player.
        string strAMID = SystemInfo.graphicsDeviceVendorID.ToString();

        using ( AndroidJavaClass unityPlayer = new AndroidJavaClass ( "com.unity3d.player.UnityPlayer" ) )
        {
            // The 'currentActivity' field of 'unityPlayer' refers to the 'Activity' instance from Unity
            AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            strAMID = unityActivity.Call< string > ( "adVertisingID" );
        }

        // A null or empty result from the Java side becomes the "not found" marker, as in
        // GetDeviceId.
        if (string.IsNullOrEmpty(strAMID))
		{
			strAMID = "not found";
		}
        return strAMID;
    }

    /// <summary>
    /// 获得新的创建地图的空间索引字段
    /// </summary>
    public static int GetNewBuildId()
    {
        System.Random random = new System.Random();
        // Upper bound of Random.Next is exclusive, so IDs range from 300 to 99998; duplicates
        // between calls are possible.
        return random.Next(300, 99999);
    }

    #region GameObject操作类
    /// <summary>
    /// 移除物体子物体
    /// </summary>
    public static void RemoveAllChildren(GameObject parent)
    {
        // Object.Destroy is deferred to the end of the frame, so childCount stays constant during
        // the loop and every child is visited by index.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(parent.transform.GetChild(i).gameObject);
        }
    }

    public static void SafeDestroy(UnityEngine.GameObject obj)
    {
        if (obj == null) return;
        UnityEngine.Object.Destroy(obj);
    }
    #endregion

    #region 自动sort方法

    /// <summary>
    /// 按列表中实体成员变量的多少来进行降序排序，优先级依次根据填写的参数顺序来确定
    /// </summary>
    /// <typeparam name="T">对象类</typeparam>
    /// <param name="list">排序列表</param>
    /// <param name="members">降序排序的变量名，优先级按此参数的列表顺序来定,若需要将某个变量正序，则顺序排在这个变量前</param>

    public static System.Collections.Generic.List<T> AutoSort<T>(System.Collections.Generic.List<T> list, params MemberInfoStringBool[] members)

    {
        System.Collections.Generic.List<T> tempReturnList = new System.Collections.Generic.List<T>();

        System.Collections.Generic.List<SortTempClass<T>> tempSortList = new System.Collections.Generic.List<SortTempClass<T>>();

        // Maxima start at 0, so a field whose values are all 0 or negative gets base 1.
        long[] tempMaxNumber = new long[members.Length];

        for (int i = 0; i < list.Count; i++)

        {

            SortTempClass<T> tempClass = new SortTempClass<T>();

            // Null items are skipped and never appear in the result.
            if (list[i] == null)

                continue;

            tempClass.tempT = list[i];

            tempClass.numbers = new long[members.Length];

            for (int j = 0; j < members.Length; j++)

            {

                // GetField finds only public instance or static fields; a property name or
                // misspelt field gives null and fails on the next line.
                System.Reflection.FieldInfo field = typeof(T).GetField(members[j].fieldName);

                long tempLongValue = long.Parse(field.GetValue(list[i]).ToString());

                tempClass.numbers[j] = tempLongValue;

                if (tempMaxNumber[j] < tempLongValue)

                    tempMaxNumber[j] = tempLongValue;
            }

            tempSortList.Add(tempClass);
        }

        for (int i = 0; i < tempSortList.Count; i++)

        {

            for (int j = 0; j < members.Length; j++)

            {

                // With maxima 9 and 4 and values (3,2): key = (0*10+3)*5+2 = 17 when the second
                // field is positive, or 3*5 + (5-2) = 18 when not, which reverses that field's
                // order.
                if (members[j].isPositive)

                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMaxNumber[j] + 1) + tempSortList[i].numbers[j];

                else

                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMaxNumber[j] + 1) + tempMaxNumber[j] + 1 - tempSortList[i].numbers[j];

            }

        }

        tempSortList.Sort();

        for (int i = 0; i < tempSortList.Count; i++)

        {

            tempReturnList.Add(tempSortList[i].tempT);

        }

        return tempReturnList;

    }


    /// <summary>
    /// Array form of the list overload with the same key building; the result array keeps the input
    /// length, so when nulls are skipped its trailing slots stay default.
    /// </summary>
    public static T[] AutoSort<T>(T[] list, params MemberInfoStringBool[] members)

    {

        T[] tempReturnList = new T[list.Length];

        System.Collections.Generic.List<SortTempClass<T>> tempSortList = new System.Collections.Generic.List<SortTempClass<T>>();

        long[] tempMaxNumber = new long[members.Length];

        for (int i = 0; i < list.Length; i++)

        {

            SortTempClass<T> tempClass = new SortTempClass<T>();

            if (list[i] == null)

                continue;

            tempClass.tempT = list[i];

            tempClass.numbers = new long[members.Length];

            for (int j = 0; j < members.Length; j++)

            {

                System.Reflection.FieldInfo field = typeof(T).GetField(members[j].fieldName);

                long tempLongValue = long.Parse(field.GetValue(list[i]).ToString());

                tempClass.numbers[j] = tempLongValue;

                if (tempMaxNumber[j] < tempLongValue)

                    tempMaxNumber[j] = tempLongValue;
            }

            tempSortList.Add(tempClass);
        }

        for (int i = 0; i < tempSortList.Count; i++)

        {

            for (int j = 0; j < members.Length; j++)

            {

                if (members[j].isPositive)

                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMaxNumber[j] + 1) + tempSortList[i].numbers[j];

                else

                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMaxNumber[j] + 1) + tempMaxNumber[j] + 1 - tempSortList[i].numbers[j];

            }

        }

        tempSortList.Sort();

        for (int i = 0; i < tempSortList.Count; i++)

        {

            // Fills from index 0; slots past tempSortList.Count remain default(T).
            tempReturnList[i] = tempSortList[i].tempT;

        }

        return tempReturnList;
    }
    #endregion

    /// <summary>
    /// 设置据点信息信息面板的位置
    /// </summary>
    public static void SetStrongholdPos(GameObject StrongholdPanelGameObject, Vector3 ViewPos, float StrongholdPanelWidth, float StrongholdPanelHeight, float mapPointWidth, float mapPointHeight)
    {
        if (StrongholdPanelGameObject == null)
        {
            return;
        }
        Vector3 Pos = new Vector3();

        GameObject UIStrongholdInforCanvas = GameObject.Find("UIMapCanvas");

        if (UIStrongholdInforCanvas == null)
        {
            return;
        }

        // Viewport (0..1) to canvas coordinates centred on the screen, scaled by
        // BigMap.mExpandFactor; e.g. x 0.5 maps to 0.
        Pos.x = (Screen.width * ViewPos.x - Screen.width / 2) * BigMap.mExpandFactor;
        Pos.y = (Screen.height * ViewPos.y - Screen.height / 2) * BigMap.mExpandFactor;

        // Room above: panel height plus half the point height still fits under the top edge.
        if (Pos.y + StrongholdPanelHeight + mapPointHeight / 2 < Screen.height / 2 * BigMap.mExpandFactor)//在上面判定
        {
            if (Pos.x - StrongholdPanelWidth / 2 > -1 * Screen.width / 2 * BigMap.mExpandFactor)//在左边判定
            {
                if (Pos.x + StrongholdPanelWidth / 2 < Screen.width / 2 * BigMap.mExpandFactor)//在右边判定
                {
                    Pos.y = Pos.y + (StrongholdPanelHeight / 2 + mapPointHeight / 2);
                }
                else if (Pos.y - StrongholdPanelHeight / 2 > -1 * Screen.height / 2 * BigMap.mExpandFactor)//在下边判定
                {
                    Pos.x = Pos.x - (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                }
                else//在左侧
                {
                    // Bottom edge would be crossed: raise the panel so its lower edge sits on the
                    // screen bottom.
                    Pos.y = Pos.y + (-1 * Screen.height / 2 * BigMap.mExpandFactor - (Pos.y - StrongholdPanelHeight / 2));
                    Pos.x = Pos.x - (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                }
            }
            else if (Pos.y - StrongholdPanelHeight / 2 > -1 * Screen.height / 2 * BigMap.mExpandFactor)//在右侧
            {
                Pos.x = Pos.x + (StrongholdPanelWidth / 2 + mapPointWidth / 2);
            }
            else//在下面
            {
                Pos.y = Pos.y + (-1 * Screen.height / 2 * BigMap.mExpandFactor - (Pos.y - StrongholdPanelHeight / 2));
                Pos.x = Pos.x + (StrongholdPanelWidth / 2 + mapPointWidth / 2);
            }
        }
        else if (Pos.x - StrongholdPanelWidth / 2 > -1 * Screen.width / 2 * BigMap.mExpandFactor)//在左边判定
        {
            if (Pos.x + StrongholdPanelWidth / 2 < Screen.width / 2 * BigMap.mExpandFactor)//在右边判定
            {
                Pos.y = Pos.y - (StrongholdPanelHeight / 2 + mapPointHeight / 2);
            }
            else if (Pos.y + StrongholdPanelHeight / 2 < Screen.height / 2 * BigMap.mExpandFactor)//在上边判定
            {
                Pos.x = Pos.x - (StrongholdPanelWidth / 2 + mapPointWidth / 2);
            }
            else//在右侧
            {
                // Top edge would be crossed: lower the panel so its upper edge sits on the screen
                // top.
                Pos.y = Pos.y - (Pos.y + StrongholdPanelHeight / 2 - Screen.height / 2 * BigMap.mExpandFactor);
                Pos.x = Pos.x - (StrongholdPanelWidth / 2 + mapPointWidth / 2);
            }
        }
        else if (Pos.y + StrongholdPanelHeight / 2 < Screen.height / 2 * BigMap.mExpandFactor)//在上面判定
        {
            Pos.x = Pos.x + (StrongholdPanelWidth / 2 + mapPointWidth / 2);
        }
        else//在右侧
        {
            Pos.y = Pos.y - (Pos.y + StrongholdPanelHeight / 2 - Screen.height / 2 * BigMap.mExpandFactor);
            Pos.x = Pos.x + (StrongholdPanelWidth / 2 + mapPointWidth / 2);
        }

        // Reparenting happens before localPosition is set, so Pos is interpreted in the canvas's
        // local space.
        StrongholdPanelGameObject.transform.SetParent(UIStrongholdInforCanvas.transform);
        StrongholdPanelGameObject.transform.localScale = Vector3.one;
        StrongholdPanelGameObject.transform.localPosition = Pos;
    }

    /// <summary>
    /// 设置地图据点信息位置
    /// </summary>
    public static void SetMapPointPos(GameObject MapPointGameObject, int TempPos)
    {
        // Walks MapRoot/MapPlane/Map and returns without changes if any level is missing.
        GameObject MapRoot = GameObject.Find("MapRoot");
        if (MapRoot == null)
        {
            return;
        }
        Transform MapPlane = MapRoot.transform.FindChild("MapPlane");
        if (MapPlane == null)
        {
            return;
        }
        MapPlane = MapPlane.transform.FindChild("Map");
        if (MapPlane == null)
        {
            return;
        }
        MapPointGameObject.transform.SetParent(MapPlane);
        MapPointGameObject.transform.localScale = Vector3.one;
        MapPointGameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);

        // Position comes from the packed int, decoded by GetMapPointPos.
        MapPointGameObject.transform.localPosition = GetMapPointPos(TempPos);
    }

    /// <summary>
    /// 获取地图据点Pos的方法
    /// </summary>
    public static Vector3 GetMapPointPos(int Pos)
    {
        // Decodes the layout written by MakeMapPointPos: bits 16-30 hold |x| and bit 31 its sign,
        // bits 0-14 hold |y| and bit 15 its sign; z stays 0.
        Vector3 ReturnPos = new Vector3();

        ReturnPos.x = (Pos >> 16) & 0x00007FFF;
        // For negative x, bit 31 makes the int negative; the arithmetic shift keeps the 0x7FFF
        // mask correct and this test reads the sign bit.
        if (((Pos >> 31) & 0x00000001) > 0)
        {
            ReturnPos.x = ReturnPos.x * -1;
        }
        ReturnPos.y = Pos & 0x00007FFF;
        if ((Pos & 0x00008000) > 0)
            ReturnPos.y = ReturnPos.y * -1;
        return ReturnPos;
    }

    /// <summary>
    /// 根据BossPointId 算一个视图坐标
    /// </summary>
    public static int MakeBossPointPos(int bossPointID)
    {
        // The "location" array must hold at least x and y for MakeMapPointPos.
        int[] location = Singleton<TableDataManager>.GetInstance().bosspointTable.GetIntArray(bossPointID, "location");
        return Util.MakeMapPointPos(location);
    }

    /// <summary>
    /// 根据坐标算一个视图坐标
    /// </summary>
    public static int MakeMapPointPos(int[] pos)
    {
        int Pos = 0;
        // Packs magnitudes: |x| shifted into the high half and |y| in the low 16 bits; signs are
        // added below. E.g. {3,-5} gives (3<<16)|5 = 196613, then bit 15 is set, and
        // GetMapPointPos returns (3,-5).
        Pos = (Math.Abs(pos[0]) << 16) | (Math.Abs(pos[1]) & 0x0000FFFF);

        if (pos[0] < 0)
        {
            // Sets bit 31 as the sign of x, which also makes the packed int negative.
            Pos = Pos | (0x00000000 | (0x01 << 31));
        }
        if (pos[1] < 0)
        {
            Pos = Pos | (0x00000000 | 0x00008000);
        }

        return Pos;
    }

    /// <summary>
    /// 获得一段时间差返回的字符串
    /// </summary>
    public static string GetAppearTimeStr(ulong Millinosecond)
    {
        string Timestr = string.Empty;
        // Milliseconds to ticks (1 ms = 10,000 ticks).
        TimeSpan span = new TimeSpan((long)Millinosecond * 10000);
        // Uses only the largest non-zero unit and the one below it, e.g. 90,061,000 ms (1 d 1 h 1
        // m 1 s) formats string 210002 with (1, 1).
        if (span.Days > 0)
        {
			string tempName = Common.Base.Lang.GetUIString( 210002);
			Timestr = string.Format(tempName, span.Days, span.Hours);
        }
        else if (span.Hours > 0)
        {
			string tempName = Common.Base.Lang.GetUIString( 210003);
			Timestr = string.Format(tempName, span.Hours, span.Minutes);
        }
        else if (span.Minutes > 0)
        {
			string tempName = Common.Base.Lang.GetUIString( 210004);
			Timestr = string.Format(tempName, span.Minutes);
        }
        else
        {
			// Under one minute a fixed localized string is used with no numbers.
			string tempName = Common.Base.Lang.GetUIString( 210009);
			Timestr = tempName;
        }
        return Timestr;

    }

    /// <summary>
    /// 获得字符串
    /// </summary>
    public static string GetNeedTimeStr(ulong Millinosecond)
    {
        string Timestr = string.Empty;
        TimeSpan span = new TimeSpan((long)Millinosecond * 10000);
        // Same unit choice as GetAppearTimeStr but with other string IDs; the minute branch also
        // passes seconds, and under one minute the seconds are formatted.
        if (span.Days > 0)
        {
			string tempName = Common.Base.Lang.GetUIString( 210005);
			Timestr = string.Format(tempName, span.Days, span.Hours);
        }
        else if (span.Hours > 0)
        {
			string tempName = Common.Base.Lang.GetUIString( 210006);
			Timestr = string.Format(tempName, span.Hours, span.Minutes);
        }
        else if (span.Minutes > 0)
        {
			string tempName = Common.Base.Lang.GetUIString( 210007);
			Timestr = string.Format(tempName, span.Minutes, span.Seconds);
        }
        else
        {
			string tempName = Common.Base.Lang.GetUIString( 210008);
			Timestr = string.Format(tempName, span.Seconds);
        }
        return Timestr;
    }

    /// <summary>
    /// 从服务器返回的时间戳得到相应的时间
    /// </summary>
    public static DateTime GetDateTimeFromServerTimeStamps(long timestamps)
    {
        // The epoch is converted to local time, so the result is a local DateTime, e.g. 1000 gives
        // one second past the local-time epoch.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // The timestamp is in milliseconds; multiplying by 10,000 gives ticks.
        long lTime = timestamps * 10000;
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime dt = dtStart.Add(toNow);
        return dt;
    }


    public static DateTime GetUTCFromServerTimeStamps(long timestamps)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = timestamps * 10000;
        TimeSpan toNow = new TimeSpan(lTime);
        //获取与UTC时间的相对偏移量
        toNow -= TimeZone.CurrentTimeZone.GetUtcOffset(new System.DateTime(1970, 1, 1));
        DateTime dt = dtStart.Add(toNow);
        return dt;
    }

    /// <summary>
    /// Positions a world-anchored UI element in centred canvas coordinates. It does nothing when
    /// the main camera is missing or renders no layers (cullingMask 0), or when uiGameObject is
    /// null.
    /// </summary>
    public static void SetAttachmentUIPosition(GameObject uiGameObject, Vector3 worldPosition, float uiOffsetY, GameObject parentCanvas = null)
    {
        Camera mainCamera = MainCamera.GetInstance().GetCamera();
        if (mainCamera == null || mainCamera.cullingMask == 0)
        {
            return;
        }
        if (uiGameObject == null)
        {
            return;
        }
        if (parentCanvas == null)
        {
            parentCanvas = GameObject.Find("GameObjectHandle");
        }
        Vector3 scale = Vector3.zero;
        // Scale is inversely proportional to camera height: at y 4255 the scale is 1, at y 8510 it
        // is 0.5.
        float scaleFactor = 4255f / MainCamera.GetInstance().GetCamera().transform.position.y;
        scale.x = scaleFactor;
        scale.y = scale.x;
        scale.z = scale.x;
        uiGameObject.transform.localScale = scale;
        Vector3 screenPosition = MainCamera.GetInstance().GetCamera().WorldToScreenPoint(worldPosition);
        screenPosition.x = screenPosition.x - Screen.width / 2f;
        screenPosition.x = screenPosition.x * MonoUtil.GetInstance().GetExpandFactor();
        screenPosition.y = screenPosition.y - Screen.height / 2f;
        screenPosition.y = screenPosition.y * MonoUtil.GetInstance().GetExpandFactor();
        // The vertical offset is multiplied by the scale just applied, so the gap above the anchor
        // shrinks and grows with camera zoom.
        float offColor = uiOffsetY * uiGameObject.transform.localScale.y;
        screenPosition.y = screenPosition.y + offColor;
        screenPosition.z = 0;
        uiGameObject.transform.localPosition = screenPosition;
    }

    /// <summary>
    /// Same maths as SetAttachmentUIPosition without touching any object; Vector3.zero returned for
    /// an unavailable camera equals the screen-centre result.
    /// </summary>
    public static Vector3 GetAttachmentUIPosition(Vector3 worldPosition, float uiOffsetY, GameObject parentCanvas = null)
    {
        Camera mainCamera = MainCamera.GetInstance().GetCamera();
        if (mainCamera == null || mainCamera.cullingMask == 0)
        {
            return Vector3.zero;
        }
        if (parentCanvas == null)
        {
            parentCanvas = GameObject.Find("GameObjectHandle");
        }
        Vector3 scale = Vector3.zero;
        float scaleFactor = 4255f / MainCamera.GetInstance().GetCamera().transform.position.y;
        scale.x = scaleFactor;
        scale.y = scale.x;
        scale.z = scale.x;
        Vector3 screenPosition = MainCamera.GetInstance().GetCamera().WorldToScreenPoint(worldPosition);
        screenPosition.x = screenPosition.x - Screen.width / 2f;
        screenPosition.x = screenPosition.x * MonoUtil.GetInstance().GetExpandFactor();
        screenPosition.y = screenPosition.y - Screen.height / 2f;
        screenPosition.y = screenPosition.y * MonoUtil.GetInstance().GetExpandFactor();
        // The offset uses the computed scale directly, since there is no object whose localScale
        // could be read.
        float offColor = scale.y * uiOffsetY;
        screenPosition.y = screenPosition.y + offColor;
        screenPosition.z = 0;
        return screenPosition;
    }


    /// <summary>
    /// 取得某个建筑或者英雄等级开启的级别，用于从配置表里读取属性数值，因为配置表中，建筑及英雄几级开启，会在某一项数值列中反映出来
    /// </summary>
    public static List<int> getOpenLevels(string rowName, TableInfo info, int fromIndex, int endIndex, int datatype)
    {
        List<int> tmpLevels = new List<int>();
        int maxLevel = 0;

        for (int i = fromIndex; i <= endIndex; i++)
        {
            int tmpFirstLevel = 0;
            // datatype other than 1 or 2 leaves the value 0, which never exceeds maxLevel, so
            // those rows add nothing.
            switch (datatype)
            {
                case 1:
                    tmpFirstLevel = info.GetInt(i, rowName);
                    break;
                case 2:
                    tmpFirstLevel = info.GetIntArray(i, rowName)[0];
                    break;
            }

            if (tmpFirstLevel > maxLevel)
            {
                int currSize = tmpFirstLevel - maxLevel;
                maxLevel = tmpFirstLevel;
                for (int j = 0; j < currSize; j++)
                {
                    // The level recorded is the row ID's last two digits.
                    tmpLevels.Add(i % 100);
                }
            }
        }
        return tmpLevels;
    }

    #region 资源加载器
    /// <summary>
    /// 尽供地图编辑器使用
    /// </summary>
    public static T LoadResourceForMapEditor<T>(string path) where T : UnityEngine.Object
    {

        return null;
    }
    /// <summary>
    /// 单个泛型方法
    /// </summary>
    public static T LoadResource<T>(string path) where T : UnityEngine.Object
    {
        return ResourceLoader.LoadResource<T>(path, null) as T;
    }
    /// <summary>
    /// string.foramt版本方法
    /// </summary>
    public static T LoadResource<T>(string path, params object[] args) where T : UnityEngine.Object
    {
        return ResourceLoader.LoadResource<T>(string.Format(path, args), null) as T;
    }
    /// <summary>
    /// string.foramt单个参数版本
    /// </summary>
    public static T LoadResource<T>(string path, object args) where T : UnityEngine.Object
    {
        return ResourceLoader.LoadResource<T>(string.Format(path, args), null) as T;
    }
    #endregion

    public static float RecursionGetValueByValue(int level, string FirstValuecolumnName, string growthCoefficient)
    {
        return 0;
    }

    /// <summary>
    /// Copies by serializing the whole object graph to memory with BinaryFormatter and reading it
    /// back, so every type in the graph must be serializable. Vector3, which is not marked
    /// serializable, is handled by the registered surrogate.
    /// </summary>
    public static T DeepCopy<T>(T realObject)
    {
        using (Stream stream = new MemoryStream())
        {
            IFormatter formatter = new BinaryFormatter();
            SurrogateSelector ss = new SurrogateSelector();
            ss.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), new Vector3SerializationSurrogate());
            formatter.SurrogateSelector = ss;
            formatter.Serialize(stream, realObject);
            // The stream must be rewound before Deserialize or it would read from the end.
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }

    /// <summary>
    /// 土地射线插
    /// </summary>
    public static void LandTrace()
    {
        // Casts from the mouse position through Camera.main; RaycastAll returns hits in no
        // guaranteed order.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hits = Physics.RaycastAll(ray);
        foreach (var item in hits)
        {
            if (item.transform.gameObject == Land.GetLandGameObject())
            {
                TouchLandEventArgs myEventArgs = new TouchLandEventArgs();
                myEventArgs.pos = item.point;
                // Only the first hit on the land object broadcasts "TOUCH_LAND" with the hit
                // point; break prevents a second broadcast.
                Messenger.Broadcast<object, Vector3>("TOUCH_LAND", null, item.point);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first hit carrying a PlaceArmyArea; later hits are not examined. On press it
    /// only returns the area, while on release it also forwards the hit point to OnMouseUpByTrace.
    /// </summary>
    public static PlaceArmyArea PlaceArmyAreaTrace(Vector3 startPosition, bool mouseDown)
    {
        Ray ray = Camera.main.ScreenPointToRay(startPosition);
        RaycastHit[] hits = Physics.RaycastAll(ray);
        foreach (var item in hits)
        {
            PlaceArmyArea placeArmyArea = item.transform.gameObject.GetComponent<PlaceArmyArea>();
            if (placeArmyArea != null)
            {
                if (mouseDown)
                {
                    return placeArmyArea;
                }
                else
                {
                    //引导状态判断
                    if (Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowFight) == false)
                    {
                        Vector3 temp = new Vector3(item.point.x, 0, item.point.z);
                        if ((Singleton<UserGuideManager>.GetInstance().GetPlacePosition(Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo()) - temp).magnitude > 500)
                            return null;
                    }
                    placeArmyArea.OnMouseUpByTrace(item.point);
                }
                return placeArmyArea;
            }
        }
        return null;
    }

    /// <summary>
    /// 矩形与圆形碰撞检测，一个建筑，一个半径 return(true or false)
    /// </summary>
    /// <param name="circleCenter"></param>
    /// <param name="radius"></param>
    /// <param name="building"></param>
    public static bool CircleAndBuildingIsOverlap(Vector3 circleCenter, float radius, MapBuilding building)
    {
        float halfSide = building.BuildingGridSize * Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * 1.0f / 2;
        // Left holds the larger x and right the smaller, so the Clamp calls below get (min, max)
        // in that order.
        float Left = building.CenterPos.x + halfSide;
        float right = building.CenterPos.x - halfSide;
        float top = building.CenterPos.z + halfSide;
        float bottom = building.CenterPos.z - halfSide;
        // Centre strictly inside the square counts as overlap at once.
        if (circleCenter.x > right && circleCenter.x < Left && circleCenter.z > bottom && circleCenter.z < top)
        {
            return true;
        }
        Vector3 closestPoint = circleCenter;
        closestPoint.x = Mathf.Clamp(closestPoint.x, right, Left);
        closestPoint.z = Mathf.Clamp(closestPoint.z, bottom, top);
        // Nearest square point to the centre compared with the radius, strict less-than, so
        // touching is not overlap. E.g. half side 50 at the origin, circle at (60,0) with radius
        // 15: closest (50,0), 100 < 225 gives true.
        if ((Mathf.Pow((closestPoint.x - circleCenter.x), 2) + Mathf.Pow((closestPoint.z - circleCenter.z), 2)) < Mathf.Pow(radius, 2))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 得到英雄等级，是101还是202之类的
    /// </summary>
    public static int GetHeroLevel(int heroID)
    {
        // Last two decimal digits, e.g. 1203 gives 3.
        return heroID % 100;
    }

    /// <summary>
    /// 得到升级造娱乐功能兵种等主类建筑中最高3位表示建筑类型及类别的ID，在表中的排序（如无兵营1，兵营2-4，按钮是4,3,2,1）,从而方便确定按钮的摆放
    /// </summary>
    public static int GetHighestThreeBitOfNormalBuildingID(int id)
    {
        // Drops the last two decimal digits, e.g. 123405 gives 1234.
        return id / 100;
    }

    /// <summary>
    /// 得到升级造娱乐功能兵种等主类建筑中最高2位表示建筑类型ID的一部分
    /// </summary>
    public static int GetHighestTwoBitOfNormalBuildingID(int id)
    {
        return id / 1000;
    }

    /// <summary>
    /// 得到升级造娱乐功能兵种等主类建筑中表示建筑类型ID的部分
    /// </summary>
    public static int GetHighestBitOfNormalBuildingID(int buildingID)
    {
        return buildingID / 10000;
    }

    public static int GetHighestBitOfPitfallOrTotemID(int buildingID)
    {
        return buildingID / 10000000;
    }

    /// <summary>
    /// 得到陷阱和图腾的等级
    /// </summary>
    public static int GetTrapAndTotemLevel(int dataid)
    {
        // Third and fourth digits from the right, e.g. 12345678 gives 56.
        int tmpid = dataid / 100;
        return tmpid % 100;
    }


    /// <summary>
    /// 获得建筑等级
    /// </summary>
    public static int GetBuildingLevel(int buildingID)
    {
        return buildingID % 100;
    }

    /// <summary>
    /// 返回在扣屏后canvas中UI坐标
    /// </summary>
    public static Vector2 GetUIPosition(Vector3 worldPos, Camera camera = null)
    {
        if (camera == null)
        {
            camera = Camera.main;
        }

        // Centred screen position converted to a 960x640 design space.
        Vector3 uipos = camera.WorldToScreenPoint(worldPos);
        float x = uipos.x - Screen.width / 2;
        float y = uipos.y - Screen.height / 2;
        // Scales by height (640) unless the screen is narrower than 3:2, then by width (960). E.g.
        // 1920x1080 uses 1080/640 = 1.6875 and 1024x768 uses 1024/960.
        float factor = Screen.height / 640.0f;
        //当屏幕比例大于1.5时，吧宽设置为扣屏宽
        if ((float)Screen.width / (float)Screen.height < 1.5f)
        {
            factor = Screen.width / 960.0f;
        }
        return new Vector2(x / factor, y / factor);
    }

    /// <summary>
    /// 用于ssl证书校验的委托函数
    /// </summary>
    public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    /// <summary>
    /// 获取时间戳
    /// </summary>
    public static string GetTimeStamp()
    {
        // Milliseconds since the Unix epoch from the current UTC time, as a decimal string.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
    }
    public static string GetTimeStamp(DateTime dt)
    {
        // dt's Kind is not considered: a local DateTime is measured as though it were UTC.
        return Convert.ToInt64((dt - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
    }

    /// <summary>
    /// 判断是否为release分支
    /// </summary>
    public static bool isReleaseVersion()
    {
        return true;
    }
}
