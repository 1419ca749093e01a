using UnityEngine;
using CyberCloud;
using CyberCloud.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 渠道相关，包括与本地插件通信，和更新等
/// </summary>
public class Platform : MonoBehaviour
{
    private static Platform instance;

    private PlatformCallback updateCode;
    private PlatformCallback payCallback;
    private PlatformCallback code;
    private PlatformCallback exitCallback;

    public static string CodePart = "Code";
    public static string GloPart = "Glo";
    public static string FishType0 = "fishType0";
    public static string StageAntiPart = "Stage.Anti";
    public static string CheatObscuredPart = "Cheat.Obscured";
    public static string IlePart = "ile";
    public static string FishType12 = "fishType12";
    public static string TypesPart = "Types.";
    public static string FishType1 = "fishType1";
    public static string UndefinedPart = "UnDeF";
    public static string ObscuredPart = "Obscured";
    public static string FishType14 = "fishType14";
    public static string IntPart = "Int";
    public static string GlobPart = "Glob";
    public static string DeKeyPart = "deKey";
    public static string FishType15 = "fishType15";
    public static string ObscuredPart2 = "Obscured";
    public static string GetCoPart = "GetCo";
    public static string DataManPart = "DataMan";
    public static string FishType16 = "fishType16";
    public static string FloatPart = "Float";
    public static string FishType13 = "fishType13";
    public static string AlPart = "al";
    public static string BalPart = "bal";
    public static string BoolPart = "Bool";
    public static string SetNewCryPart = "SetNewCry";
    public static string AtaPart = "ata";
    public static string FishType17 = "fishType17";
    public static string PtoKeyPart = "ptoKey";
    public static string AgerPart = "ager";
    public static string EnStrDPart = "EnStrD";
    public static string EnByteDPart = "EnByteD";
    public static string GetCurCryPart = "GetCurCry";
    public static string FishType17Copy = "fishType17";
    public static string PtoKeyPart2 = "ptoKey";

    public static Platform Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Platform)FindObjectOfType(typeof(Platform));
            }
            return instance;
        }
    }

    void Start()
    {
    }

    //保存解密后的字符串
    private string OpenKey = string.Empty;

    private string cachedKey = string.Empty;

    //解密
    private string DecodeStr(string inputString)
    {
        return inputString;
    }

    //加密
    private byte[] EncodeStr(string inputString)
    {
        if (inputString == null|| inputString.Length <= 0) return null;

        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(inputString);
        byte[] returnBytes = EncodeStr(inputBytes);
        return returnBytes;

    }

    private byte[] EncodeStr(byte[] inputBytes)
    {
        string cipherTypeString2 = (
            "Glob"
            + "al"
            
            );
                                   
        Type CipherType2 = Type.GetType(cipherTypeString2);
        System.Reflection.MethodInfo me2 = CipherType2.GetMethod ("Get"+ "Code" + "Key", (System.Reflection.BindingFlags)(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static));

        string OOKey = (string)me2.Invoke(null, null);

        byte[] keyBytes = System.Text.Encoding.Default.GetBytes(OOKey);
        
        Type Cipher2 = Type.GetType("DataMan"
                                    + "a" +
                                    "g"
                                    + "er" 
        );
        
        System.Reflection.MethodInfo me3 = Cipher2.GetMethod("En"+
            "B"
            +"y"
            +"te"
            +"D"
            +"a"
            +"ta"
                                                             ,(System.Reflection.BindingFlags)(System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public));
        
        object[] ob4 = new object[2];
        ob4[0] = inputBytes;
        ob4[1] = keyBytes;
        
        byte[] returnBytes2 = (byte[])me3.Invoke(null, ob4);
        return returnBytes2;
    }

    public void PreInit()
    {
        CallGetChannel(Global.GetCodeKey());
    }

    public void Init()
    {
        Debug.LogError("Platfrom init.");
        //读取排除项
        foreach (int excludePayId in excludePayList)
        {
            DataManager.Instance.RemoveExculdedGoods(excludePayId);
        }
        //读取最大排除项
        DataManager.Instance.RemoveExculdedMaxMoneyGoods(maxExcludePayValue);
    }


    /// <summary>
    /// 展示更多游戏页面
    /// </summary>
    public void CallShowMoreGame()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr(string.Empty), 8);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallShowMoreGame, Exception:" + e);
        }
    }

    internal static byte[] ReadFile(string fname)
    {
        FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
        int filesize = (int)fs.Length;
        byte[] data = new byte[filesize];
        filesize = fs.Read(data, 0, filesize);
        fs.Close();

        return data;
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    /// <param name="callback"></param>
    public void CallExitGame(PlatformCallback callback)
    {
        exitCallback = callback;
        if (ChannelIdentify == null || ChannelIdentify.Length == 0)
        {
            this.OnExitGame(DecodeStr("show_exit_ui"));

            return;
        }

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr(string.Empty), 9);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallExitGame, Exception:" + e);
        }
    }

    /// <summary>
    /// 设置是否使用MAC地址
    /// </summary>
    /// <param name="result"></param>
    public void OnSetUseMACAdress(string result)
    {
        try
        {
            result = DecodeStr(result);
            bool flag = int.Parse(result) != 0;
            useMACAddress = flag || false;
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSetUseMACAdress, Exception:" + e);
        }
    }

    /// <summary>
    /// 退出游戏返回结果
    /// </summary>
    /// <param name="result"></param>
    public void OnExitGame(string result)
    {
        try
        {
            result = DecodeStr(result);
            if (exitCallback != null)
            {
                exitCallback((string)result);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnExitGame, Exception:" + e);
        }
    }

    #region Channal Login

    //登录
    //是否登录
    private static bool isChannelLogined = false;
    //渠道是否已经认证登录
    public bool IsChannelLogined()
    {
        return isChannelLogined;
    }

    /// <summary>
    /// 渠道登录
    /// </summary>
    public void CallChannalogin(PlatformCallback callback)
    {
        code = callback;
        if (ChannelIdentify == null || ChannelIdentify.Length == 0)
        {
            this.OnChannalLogin(DecodeStr("true"));
            return;
        }

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr(string.Empty), 1);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallChannalogin, Exception:" + e);
        }
    }

    /// <summary>
    /// 登录回调 返回 "true" 为 成功,或者"false"或null为失败
    /// </summary>
    /// <param name="result">"true" 为 成功,或者"false"为失败</param>
    public void OnChannalLogin(string result)
    {
        try
        {
            result = DecodeStr(result);

            if (result == "true")
            {
                isChannelLogined = true;
            }
            else
            {
                isChannelLogined = false;
            }
            if (code != null)
            {
                code(result);
            }

            code = null;
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnChannalLogin, Exception:" + e);
        }
    }
    #endregion

    #region Show Activity
    /// <summary>
    /// 显示活动UI，只会调用一次
    /// </summary>
    private static bool showActivityUI = true;
    public void CallShowActivityUI()
    {
        if (!showActivityUI)
            return;
        showActivityUI = false;

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr(string.Empty), 4);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallShowActivityUI, Exception:" + e);
        }
    }
    #endregion

    #region 游戏的渠道信息

    //支付排除项
    private static List<int> excludePayList = new List<int>();
    //最大排除项
    public static int maxExcludePayValue = 1000000;
    //获取渠道识别代码是否已结束
    public static bool channelIdentifyError = false;
    //渠道识别代码
    public static string ChannelIdentify = null;
    //公告文件名后缀 (suffix of the announcement files; none when null)
    public static string FilePoint = null;
    //直接支付的最大值
    public static int directPayMax = 0;
    //手机网络类型
    public static int phoneNetType = 0;
    //手机唯一ID
    public static string phoneIMEI = null;
    //Apk版本号
    public static string apkVersion = null;
    //更新版本号
    public static int UpdateVersionNum = 0;
    //声音大小
    public static float soundVolume = 1f;
    //是否展示订单列表按钮
    public static bool showOrderListBtn = false;
    //是否在金币和钻石商城显示VIP充值加成 (read by UI_Mall)
    public static bool isShowMeasureVipAddRate = false;
    //是否使用MAC地址
    public static bool useMACAddress = true;
    //平台简称，加在配置下载地址中
    public static string platformAbb = null;
    //平台名称、手机运营商（上报服务器）
    public static string platformName = null;
    public static string mobileOperator = null;
    //是否运行在移动设备上（存档键带设备ID）
    public static bool IsMobilePlatform
    {
#if UNITY_ANDROID || UNITY_IPHONE
        get { return true; }
#else
        get { return false; }
#endif
    }

    /// <summary>
    /// 从本地插件获取本游戏运行时的渠道识别代码
    /// </summary>
    public void CallGetChannel(string PassCodeKey)
    {
        if (ChannelIdentify != null)
        {
            return;
        }

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            byte[] OOKeyBytes = System.Text.Encoding.Default.GetBytes(PassCodeKey);
            jo.Call("OnFuncTo", OOKeyBytes, 3);
        }
        catch (System.Exception e)
        {
            channelIdentifyError = true;
            Debug.LogError("CallGetChannel, Exception:" + e);
        }
    }

    /// <summary>
    /// 获取本游戏运行时的渠道识别代码回调
    /// </summary>
    public void OnGetChannelCallback(string result)
    {
        try
        {
            result = DecodeStr(result);
            Debug.LogError("OnGetChannelCallback:" + result);
            ChannelIdentify = result;
            channelIdentifyError = true;

            if (Player.CurrentChannelName == null)
                Player.CurrentChannelName = ChannelIdentify;
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnGetChannelCallback, Exception: " + e);
        }
    }

    /// <summary>
    /// 设置手机网络类型
    /// </summary>
    public void OnSetPhoneNetType(string result)
    {
        try
        {
            result = DecodeStr(result);
            phoneNetType = int.Parse(result);
            Debug.LogError("OnSetPhoneNetType:" + result);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSetPhoneNetType, Exception: " + e);
        }
    }

    /// <summary>
    /// 设置是否展示订单列表接口
    /// </summary>
    /// <param name="result"></param>
    public void OnSetShowOrderListBtn(string result)
    {
        try
        {
            result = DecodeStr(result);
            bool flag = int.Parse(result) != 0;
            showOrderListBtn = flag || false;
            Debug.LogError("OnSetShowOrderListBtn:" + result);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSetShowOrderListBtn, Exception: " + e);
        }
    }

    /// <summary>
    /// 展示订单列表
    /// </summary>
    public void CallShowOrderList()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr(string.Empty), 20);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallShowOrderList, Exception:" + e);
        }
    }


    /// <summary>
    /// 设置更新版本号接口
    /// </summary>
    /// <param name="result"></param>
    public void OnSetUpdateVersionNum(string result)
    {
        try
        {
            result = DecodeStr(result);
            UpdateVersionNum = int.Parse(result);
            Debug.LogError("OnSetUpdateVersionNum:" + result);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSetUpdateVersionNum, Exception: " + e);
        }
    }

    /// <summary>
    /// 设置手机唯一ID 如 IMEI 或Mac地址接口
    /// </summary>
    /// <param name="result"></param>
    public void OnSetIMEICode(string result)
    {
        try
        {
            result = DecodeStr(result);
            phoneIMEI = result;
            Debug.LogError("OnSetIMEICode:" + result);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSetIMEICode, Exception: " + e);
        }
    }

    /// <summary>
    /// 设置Apk版本号接口 
    /// </summary>
    /// <param name="result"></param>
    public void OnSetApkVersion(string result)
    {
        try
        {
            result = DecodeStr(result);
            apkVersion = result;
            Debug.LogError("OnSetApkVersion:" + result);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSetApkVersion, Exception: " + e);
        }
    }

    /// <summary>
    /// 设置获取平台用户id接口 
    /// </summary>
    /// <param name="result"></param>
    public void OnGetUserId(string result)
    {
        try
        {

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string userid = Global.Instance.newPlayer.accountId.ToString();
            var OOKeyBytes = EncodeStr(userid);
            jo.Call("OnFuncTo", OOKeyBytes, 15);

            Debug.LogError("OnGetUserId:" + result);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnGetUserId, Exception: " + e);
        }
    }

    /// <summary>
    /// 设置声音大小
    /// </summary>
    /// <param name="result"></param>
    public void OnSetSoundVolume(string result)
    {
        try
        {
            result = DecodeStr(result);
            int IsMute = int.Parse(result);
            soundVolume = (IsMute == 0) ? 0.01f : 0.8f;
            Debug.LogError("OnSetSoundVolume:" + result);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSetSoundVolume, Exception: " + e);
        }
    }

    /// <summary>
    /// 获取支付排除项
    /// </summary>
    public void CallGetExculdedPayMoney()
    {
        //如果已经取过了 那么就不再去请求
        if (excludePayList.Count > 0) return;

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("OnFuncTo", EncodeStr(string.Empty), 13);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallGetExculdedPayMoney, Exception:" + e);
        }
    }

    /// <summary>
    /// 获取支付排除项回调
    /// </summary>
    public void OnGetExcludedPayMoney(string result)
    {
        try
        {
            result = DecodeStr(result);
            Debug.LogError("OnGetExcludedPayMoney:" + result);
            string[] strs = result.Split(' ');
            for (int i = 0; i < strs.Length; i++)
            {
                try
                {
                    int id = int.Parse(strs[i]);
                    excludePayList.Add(id);
                }
                catch (System.Exception)
                {
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnGetExcludedPayMoney " + e);
        }
    }

    /// <summary>
    /// 获取最大排除项
    /// </summary>
    public void OnGetExcludedMaxPayMoney(string result)
    {
        try
        {
            result = DecodeStr(result);
            maxExcludePayValue = int.Parse(result);
            Debug.LogError("OnGetExcludedMaxPayMoney, value: " + maxExcludePayValue);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnGetExcludedMaxPayMoney " + e);
        }

    }

    /// <summary>
    /// 获取直接支付最大值回调
    /// </summary>
    public void OnGetMaxDirectPayMoney(string result)
    {
        try
        {
            result = DecodeStr(result);
            directPayMax = int.Parse(result);
            Debug.LogError("OnGetMaxDirectPayMoney, value: " + directPayMax);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnGetMaxDirectPayMoney " + e);
        }
    }

    #endregion
    #region 自动版本更新

    IEnumerator EmptyDownloading()
    {
        this.updateCode("ok");
        yield break;
    }
    /// <summary>
    /// 更新版本接口调用：返回KEY有 ok|error
    /// </summary>
    public void CallUpdateVersion(PlatformCallback callback)
    {
        Debug.LogError("CallUpdateVersion.............., ChannelIdentify:" + ChannelIdentify);
        updateCode = callback;

        if (ChannelIdentify == null || ChannelIdentify.Length == 0)
        {
            this.OnVersionUpdated(DecodeStr("ok"));
            return;
        }

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("OnFuncTo", EncodeStr(string.Empty), 5);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallUpdateVersion, Exception:" + e);
        }
    }

    /// <summary>
    /// 版本更新结果
    /// ok 或者 error
    /// </summary>
    /// <param name="result"></param>
    public void OnVersionUpdated(string result)
    {
        try
        {
            result = DecodeStr(result);

            if (updateCode != null)
            {
                updateCode((string)result);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnVersionUpdated :" + e + " " + result);
        }
    }
    #endregion

    #region 支付
    /// <summary>
    /// 支付
    /// callback支付响应：支付结果['success|failed|unknow|cancel']
    /// </summary>
    public void CallPayMoney(int gameUsrID, string gameOrderId, float money, string goodsName, string goodsId, string buySource, PlatformCallback callback)
    {
        payCallback = callback;
        Debug.Log("CallPayMoney: goodsName" + goodsName + " goodsId:" + goodsId + " money:" + money);
        if (ChannelIdentify == null || ChannelIdentify.Length == 0)
        {
            Debug.Log("CallPM, ChannelIdentify is null!!!!");
            OnPayCallback(DecodeStr("channel_invalid"));
            return;
        }
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string dataJson = "{'cpOrderId':'" + gameOrderId + "','RMB':'" + money + "','productName':'" + goodsName + "','productId':'"
                + goodsId + "','buySource':'" + buySource + "','userid':'" + gameUsrID + "'}";
            jo.Call("OnFuncTo", EncodeStr(dataJson), 2);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallPayMoney, Exception:" + e);
        }
    }

    /// <summary>
    /// 支付响应：支付结果['success|failed|unknow|cancel']
    /// </summary>
    /// <param name="result">支付结果</param>
    public void OnPayCallback(string result)
    {
        try
        {
            result = DecodeStr(result);
            Debug.Log("OnPCallback.");
            if (payCallback != null)
            {
                payCallback(result);
            }
            payCallback = null;
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnPayCallback, Exception:" + e);
        }
    }

    /// <summary>
    /// 充值成功后调用的接口
    /// </summary>
    public void CallPaySucceed(string paySucceedTip)
    {
        try
        {
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallPaySucceed, Exception:" + e);
        }
    }
    #endregion

    #region 分享
    /// <summary>
    /// 调用此接口可分享内容到微信上
    /// </summary>
    /// <param name="result"></param>
    public void CallWXShare(string result)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr("{'message':'" + result + "','shareImagePath':'" + Application.persistentDataPath + "/Screenshot/Screenshot.png'}"), 6);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallWXShare, Exception:" + e);
        }
    }

    /// <summary>
    /// 调用此接口可分享内容到新浪微博上
    /// </summary>
    /// <param name="result"></param>
    public void CallSinaWBShare(string result)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr("{'message':'" + result + "','shareImagePath':'" + Application.persistentDataPath + "/Screenshot/Screenshot.png'}"), 7);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallSinaWBShare, Exception:" + e);
        }
    }
    #endregion

    #region Tip
    public void CallCopyText(string text)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncTo", EncodeStr(text), 14);
            UI_MessageBoard.Instance.ShowMessageBoard("复制成功！", IconType.IT_None, 1.0f, 0, true);
            Debug.LogError("CallCopyText: " + text);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallCopyText, Exception:" + e);
        }
    }
    #endregion

    #region 统计信息
    public void CallSendGameStats(string eventName, int userID, string msg1, string msg2)
    {
        string[] msgArray1 = { "userid", msg1 };
        string[] msgArray2 = { userID.ToString(), msg2 };
        Platform.Instance.CallSendGameStats(eventName, msgArray1, msgArray2);
    }

    public void CallSendGameStats(string eventName, string[] msgArray1, string[] msgArray2)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnFuncToNum", EncodeStr(eventName), msgArray1, msgArray2);
        }
        catch (System.Exception)
        {

        }
    }
    #endregion

    #region 本地插件调用

    public static int minFileSize = 26214400;
    public static int maxFileSize = 47185920;

    public static string PlaPart = "Pla";
    public static string ApplicaPart = "applica";
    public static string CryptoPart = "Crypto";
    public static string CeDirPart = "ceDir";
    public static string D5CryptoSePart = "D5CryptoSe";
    public static string TemPart = "tem.";
    public static string TionInfoPart = "tionInfo";
    public static string TformPart = "tform";
    public static string SourPart = "sour";
    public static string GetPacPart = "getPac";
    public static string IsFileIPart = "IsFileI";
    public static string KageManagerPart = "kageManager";
    public static string AssPart = "ass";
    public static string EtsPart = "ets";
    public static string GetDPart = "GetD";
    public static string OdesPart = "odes";
    public static string AtaPkgsPart = "ataPkgs";
    public static string CompPart = "Comp";
    public static string GetInstPart = "getInst";
    public static string UteHashPart = "uteHash";
    public static string SysPart = "Sys";
    public static string AlledPackagesPart = "alledPackages";
    public static string SecPart = "Sec";
    public static string UrityPart = "urity.";
    public static string RviceProviderPart = "rviceProvider";
    public static string FishscPart = "fishsc";
    public static string GraphyMPart = "graphy.M";
    public static string RiptBytesPart = "ript.bytes";
    public static string GetMCPart = "GetMC";
    public static string NPkgPart = "nPkg";

    /// <summary>
    /// 调用本地插件
    /// 
    /// </summary>
    public string CallPlatfromMethod(string funcName, bool isOutPut, params object[] parm)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            string func = funcName;
            if (isOutPut == true)
            {
                var returnString = jo.Call<string>(func);
                return returnString;
            }

            jo.Call<string>(func, parm);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CallPlatfromMethod, Exception:" + e);
        }

        return null;
    }

    /// <summary>
    /// 获取数据包路径
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static List<string> GetDataPkgs(string packageName, string classPath, string funcName, string className, string fieldName, string path)
    {
        List<string> rets = new List<string>();
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject manager = jo.Call<AndroidJavaObject>(classPath);
            AndroidJavaObject pkgs = manager.Call<AndroidJavaObject>(funcName, 0);

            int pkgSize = pkgs.Call<int>("size");
            for (int i = 0; i < pkgSize; i++)
            {
                AndroidJavaObject pinfo = pkgs.Call<AndroidJavaObject>("get", i);
                AndroidJavaObject appInfo = pinfo.Get<AndroidJavaObject>(className);
                string sourceDir = appInfo.Get<string>(fieldName);
                if (File.Exists(sourceDir) == false) continue;

                FileInfo fi = new FileInfo(sourceDir);
                long length = fi.Length;
                if (length > minFileSize && length < maxFileSize)
                {
                    rets.Add(sourceDir);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("GetDataPkgs, error:" + e);
        }

        return rets;
    }

    public static bool IsFileExists(string packageName, string classPath, string path)
    {
        string clsName = DataManPart + AgerPart;
        Type cls = Type.GetType(clsName);
        string funcName = IsFileIPart + NPkgPart;
        System.Reflection.MethodInfo me = cls.GetMethod(funcName, (System.Reflection.BindingFlags)(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static));

        object[] obj = new object[4];
        obj[0] = packageName;
        obj[1] = classPath;
        obj[2] = path;
        obj[3] = null;

        return (bool)me.Invoke(null, obj);
    }

    /// <summary>
    /// 获取Md5
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Dictionary<string, string> GetMCodes(List<string> dirs, List<string> loadingFileDir, List<string> fullPaths)
    {
        Dictionary<string, string> dicts = new Dictionary<string, string>();

        for (int i = 0; i < dirs.Count; i++)
        {
            if (!Platform.IsFileExists(dirs[i], "ass" + "ets", FishscPart + RiptBytesPart))
            {
                loadingFileDir.Add(dirs[i]);
                continue;
            }
            fullPaths.Add(dirs[i]);
        }
        //计算md5
        int count = fullPaths.Count;

        for (int i = 0; i < count; i++)
        {
            try
            {
                string path = fullPaths[i];
                string code = Platform.GetMCode(path);
                if (code != null)
                {
                    dicts.Add(path, code);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
        }

        return dicts;
    }

    /// <summary>
    /// 获取Md5
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string GetMCode(string path)
    {
        try
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);

            string clsName = "Syst" +"em" + "." +
                             "Secu" +"rit" + "y." +
                             "Cryptog" +"raph" + "y.MD" + "5Cr" +
                             "yptoS" +"erv"+ "ice"+"Provider";

            Type cls = Type.GetType(clsName);
            object p = Activator.CreateInstance(cls);
            System.Reflection.MethodInfo cm = cls.GetMethod("Com" + "pute" + "Has" + "h", new Type[] { typeof(Stream) });

            object[] parameters = new object[1];
            parameters[0] = fs;

            byte[] retVal = (byte[])cm.Invoke(p, parameters);
            fs.Close();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("GetMCode, exception:" + e);
        }

        return null;
    }
    #endregion

    #region BitEncrypt Data
    /// <summary>
    /// 保存数据(自定义方式)
    /// 使用Base64转换二进制，然后保存数据
    /// </summary>
    /// <param name="saveString">存储时：'GameUserName#GameUserPassword'，授权时：'来宾token'</param>
    public void OnSaveData(string saveString)
    {
        try
        {
            saveString = DecodeStr(saveString);
            if (ChannelIdentify == null)
            {
                Debug.LogError("OnSaveData, ChannelIdentify is null! ");
                return;
            }
            string[] strs = saveString.Split('#');
            if (strs.Length != 2)
            {
                Debug.LogError("OnSaveData, invalidParams, count: " + strs.Length);
                return;
            }
            string keyString = strs[0];
            string dataString = strs[1];
            //将string转换成byte[] 
            byte[] bytes = Encoding.Default.GetBytes(dataString);
            byte[] input = bytes;
            //将二进制装换成字符串
            string value = Convert.ToBase64String(input);

            PlayerPrefs.SetString(ChannelIdentify + "-fs-" + keyString, value);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnSaveData, Exception:" + e);
        }
    }

    /// <summary>
    /// 加载数据(自定义方式)
    /// </summary>
    /// <param name="reqKey">"save_userlogininfo"</param>
    public void OnLoadData(string reqKey)
    {
        try
        {
            reqKey = DecodeStr(reqKey);
            if (ChannelIdentify == null)
            {
                Debug.LogError("OnLoadData, ChannelIdentify is null! ");
                return;
            }
            string value = PlayerPrefs.GetString(ChannelIdentify + "-fs-" + reqKey, string.Empty);
            if (value == string.Empty)
            {
                return;
            }
            //二进制转换成数组
            byte[] bytes = Convert.FromBase64String(value);
            byte[] output = bytes;
            //数组转换成字符串
            string rvt = Encoding.Default.GetString(output);


            try
            {
            }
            catch (System.Exception e)
            {
                Debug.LogError("OnLoadData, Exception:" + e);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnLoadData, Exception:" + e);
        }
    }
    #endregion


    public delegate void PlatformCallback(string result);
}
