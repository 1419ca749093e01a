/*
 * Loads the game's XML configuration tables into dictionaries and lists held by one scene-resident
 * MonoBehaviour, and answers lookups on them for shop goods, fish, weapons, VIP levels, energy
 * cards, submarines and other tables. Each table has a LoadX method that reads Resources/Configs
 * through ReadXml and a matching _LoadX(XmlDocument) parser that clears its target collection and
 * refills it, so the same parser can run again on XML taken from a downloaded asset bundle.
 * LoadConfigs runs the loaders in a fixed order, with GlobalVar first because it sets
 * Global.Instance.opt_type, which later loaders read to choose a file variant. ReloadGameData
 * fetches a version number and an asset bundle, caches the bundle on disk with its MD5 in the
 * player save, and replays the parsers listed in _reLoadGameDataDic. Two background threads run
 * reflection-invoked platform calls and hand their results back through fields that coroutines
 * poll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;
using System.Threading;
using System.IO;

/// <summary>
/// Holds every loaded config table; Instance finds this component in the scene on first use, so one
/// DataManager must exist in a loaded scene before any lookup runs.
/// </summary>
[System.Serializable]
public class DataManager : MonoBehaviour
{
    //config
    Dictionary<string, FishProp> _fishPropDataList = new Dictionary<string, FishProp>();

    //挨打倍率与积分产出倍率
    Dictionary<int, float> _ratioDictExp = new Dictionary<int, float>();
    /// <summary>
    /// Filled row by row together with _ratioDictExp and _ratioDictUnlockLevel from the same
    /// ratioexp element, so the three dictionaries normally share the same ratio keys.
    /// </summary>
    Dictionary<int, float> _ratioDictScoreScale = new Dictionary<int, float>();
    /// <summary>
    /// Ratio value to the player level needed to unlock it; GetRatioUnlockLevel returns 0 for
    /// ratios missing here.
    /// </summary>
    Dictionary<int, int> _ratioDictUnlockLevel = new Dictionary<int, int>();

    /// <summary>
    /// Keyed by the player level read from each levelupexp row's name attribute.
    /// </summary>
    Dictionary<int, LevelUpData> _levelUpList = new Dictionary<int, LevelUpData>();

    /// <summary>
    /// Holds the same SalesData objects as _saleDataDictEx, but RemoveExculdedGoods and
    /// RemoveExculdedMaxMoneyGoods prune only this dictionary, so lookups through it see the
    /// filtered shop.
    /// </summary>
    public Dictionary<int, SalesData> _saleDataDict = new Dictionary<int, SalesData>();
    /// <summary>
    /// Never pruned by the Remove methods, so it keeps every row from the last Wareres load.
    /// </summary>
    public Dictionary<int, SalesData> _saleDataDictEx = new Dictionary<int, SalesData>();

    public List<ActiveData> _activeDataList = new List<ActiveData>();

    
    /// <summary>
    /// Rows from RankList in file order; the national list below is parsed with the same element
    /// layout.
    /// </summary>
    public List<RankListData> _RankListDataList = new List<RankListData>();
    public List<RankListData> _theNationalRankListDataList = new List<RankListData>();

    /// <summary>
    /// Only rows whose en_name attribute is exactly "RMBGift" land here.
    /// </summary>
    public List<SalesData> _saleDiamondDataList = new List<SalesData>();
    /// <summary>
    /// JEWEL rows sorted by ascending integer price after each load; GetBigSuitableDiamondSalesData
    /// walks neighbours in this order, and RemoveExculdedMaxMoneyGoods keeps it in step with
    /// _saleDataDict.
    /// </summary>
    private List<SalesData> _saleArrangeByDiamondDataList = new List<SalesData>();

    /// <summary>
    /// Gift-bag id to a computed total, rebuilt from scratch by GetGiftPrice each time
    /// RemoveExculdedMaxMoneyGoods runs.
    /// </summary>
    private Dictionary<int, int> _giftPriceList = new Dictionary<int, int>();

    /// <summary>
    /// Set by StartGetMCodes before it starts its coroutine, so the coroutine starts at most once
    /// per DataManager instance.
    /// </summary>
    bool _checkMacodesFinised = false;

    //下列单个数据 无法预读取，只提供公共方式调用
    [System.NonSerialized]
    public Dictionary<string, string> _dicMacodesParse = null;
    /// <summary>
    /// Rebuilt by StartCheckPkg and passed to the background check; IECheck copies it into the
    /// player save once _macodeIsOK turns true.
    /// </summary>
    [System.NonSerialized]
    public List<string> _zeroBytes;
    /// <summary>
    /// Rebuilt empty by StartCheckPkg and passed to the background check; IECheck appends its
    /// entries to the player's list.
    /// </summary>
    [System.NonSerialized]
    public List<string> _fileCheak;
    /// <summary>
    /// Result of GetAllFilePath, read by the background thread started in StartCheckPkg.
    /// </summary>
    [System.NonSerialized]
    public List<string> _staticWhiteList;//静态静态白名单

    /// <summary>
    /// Background thread started by StartCheckPkg; it runs _checkPkgThread.
    /// </summary>
    [System.NonSerialized]
    System.Threading.Thread _checkPkgThr;
    /// <summary>
    /// Starts as an empty array, not null, and is replaced only when _checkThread gets a non-null
    /// result, so GetCheckBuf never returns null.
    /// </summary>
    byte[] _checkBytes = new byte[0];
    /// <summary>
    /// Same rule as _checkBytes; filled from the first array of the _checkThread result.
    /// </summary>
    byte[] _mcodeBytes = new byte[0];
    /// <summary>
    /// True whenever no StartCheck thread is running; StartCheck clears it and _checkThread sets it
    /// again at its end, and IEStartCheckMcodes waits for it.
    /// </summary>
    bool _checkThreadFinai = true;

    /// <summary>
    /// Thread started by StartCheck; the six string fields below are its inputs and must be set
    /// before it starts.
    /// </summary>
    Thread _threadObj;
    string _strGUID;
    string _strDiff;
    string _strSign;
    string _strpackageVer;
    string _strScriptVer;
    string _strAreaId;
    /// <summary>
    /// Set true on every exit path of DownLoadFishXmlObject, so callers can poll IsXmlReLoaded to
    /// learn when a reload attempt has ended.
    /// </summary>
    bool _xmlReloaded;

    /// <summary>
    /// Cleared by ReloadGameData; while it is true, the cached bundle is neither verified nor
    /// parsed and a fresh download is saved but not reparsed.
    /// </summary>
    public static bool _reDownloadXml = false;

    /// <summary>
    /// Bundle asset name to parser, rebuilt by InitReLoadGameDataDic for the current edition.
    /// </summary>
    Dictionary<string, OnLoadXml> _reLoadGameDataDic = new Dictionary<string, OnLoadXml>();

    public Dictionary<int, string> _barrageContentDic = new Dictionary<int, string>();
    public Dictionary<string, LoginRewardData> _rewardDict = new Dictionary<string, LoginRewardData>();
    public List<string> _danMuWeaponValueList = new List<string>();
    /// <summary>
    /// Character cursor state for GetDanMuValue: the string being emitted and the index of the next
    /// character to return.
    /// </summary>
    string _danMuTempStr = string.Empty;
    int _index;
    public Dictionary<string, float> _giftDiscountDict = new Dictionary<string, float>();
    public Dictionary<string, EnergyData> _energyDict = new Dictionary<string, EnergyData>();
    Dictionary<string, string> _ExperienceNewWeaponDict = new Dictionary<string, string>();
    Dictionary<string, string> _GetRadioDict = new Dictionary<string, string>();
    Dictionary<string, string> _globalVarDict = new Dictionary<string, string>();
    public Dictionary<string, SelectScenseData> _scenseDataDict = new Dictionary<string, SelectScenseData>();
    Dictionary<int, HaiDaoChuanData> _haiDaoChuanList = new Dictionary<int, HaiDaoChuanData>();
    Dictionary<int, HaiDaoChuanAchieveData> _haiDaoChuanAchieveList = new Dictionary<int, HaiDaoChuanAchieveData>();
    Dictionary<string, string> _haiDaoChuanParaDic = new Dictionary<string, string>();
    Dictionary<string, string> _rulesDataDict = new Dictionary<string, string>();
    public Dictionary<int, AreaData> _areaDataList = new Dictionary<int, AreaData>();
    FireSpeedData _fireSpeedData = new FireSpeedData();
    ChongFengExData _chongFengExData = new ChongFengExData();
    Dictionary<string, string> _stringFormatsDict = new Dictionary<string, string>();
    Dictionary<int, VipLevelData> _vipLevelDataDict = new Dictionary<int, VipLevelData>();
    Dictionary<string, Dictionary<int, float>> _vipEffectsMap = new Dictionary<string, Dictionary<int, float>>();
    List<BottleAttribData> _bottleAttribDataList = new List<BottleAttribData>();
    BottleControlData _bottleControl = new BottleControlData();
    Dictionary<BulletType, BulletAttrib> _bulletAttribs = new Dictionary<BulletType, BulletAttrib>();
    Dictionary<string, string> _feePointDict = new Dictionary<string, string>();
    public Dictionary<string, FishBookData> _fishBookDataDict = new Dictionary<string, FishBookData>();
    GoldStackData _goldStackData = new GoldStackData();
    List<string> _loadingTipList = new List<string>();
    /// <summary>
    /// Province name to its city names; filled by _LoadPlayerAddress, which may insert one
    /// platform-specific entry before the file rows.
    /// </summary>
    public Dictionary<string, List<string>> _playerAddressDict = new Dictionary<string, List<string>>();
    public Dictionary<string, List<string>> _playerNicknameDict = new Dictionary<string, List<string>>();
    public List<ShareRewardData> _shareRewardDataList = new List<ShareRewardData>();
    Dictionary<string, SubmarineBaseData> _submarineDataDict = new Dictionary<string, SubmarineBaseData>();
    /// <summary>
    /// Submarine ids in file order; GetPreviousSubmarineData and GetNextSubmarineData step through
    /// this order.
    /// </summary>
    public List<string> _boatlist = new List<string>();
    Dictionary<string, string> _submarine_EvritraExtDictionary = new Dictionary<string, string>();
    /// <summary>
    /// ExChangeGold child rows of SubmarineExt in file order.
    /// </summary>
    public List<SubmarineExtData> _submarine_EvritraExt_GoldList = new List<SubmarineExtData>();
    /// <summary>
    /// Receives one key per line of the BadWord resource in LoadThesaurusDataInits.
    /// </summary>
    public Zentetra.Util.TrieFilter _threadTree = new Zentetra.Util.TrieFilter();
    /// <summary>
    /// Guard for LoadThesaurusDataInits; once true, later calls return at once, so keys are never
    /// added twice.
    /// </summary>
    bool isFinish;
    Dictionary<string, WeaponProp> _weaponPropDict = new Dictionary<string, WeaponProp>();
    /// <summary>
    /// WeaponType enum name to its WeaponExt row; GetWeaponName and GetWeaponType both go through
    /// this table.
    /// </summary>
    Dictionary<string, WeaponPropExt> _weaponPropExtDict = new Dictionary<string, WeaponPropExt>();

    private static DataManager _instance = null;
    /// <summary>
    /// Looks the component up lazily and caches it; if none is in the scene the cache stays null
    /// and the next access searches again, and a destroyed component compares equal to null under
    /// Unity's equality, so it is looked up again too.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<DataManager>();
            }

            return _instance;
        }
    }
    /// <summary>
    /// Loads every table from Resources in a fixed order; any parse failure throws out of this
    /// method and stops the remaining loaders.
    /// </summary>
    public void LoadConfigs()
    {
        // Must run first: _LoadGlobalInits sets Global.Instance.opt_type, which the fish, weapon,
        // ratio, level, rules and submarine loaders below read to choose a file variant.
        LoadGlobalInits();
        LoadFishPropData();
        LoadWeaponData();
        LoadRatioExpData();
        LoadLevelupExpData();
        LoadSaleData();
        LoadGetRadioData();
        LoadActiveData();
        LoadRankListData();
        LoadFishBook();
        LoadSubmarine();
        LoadSubmarine_Ext();
        LoadHaiDaoChuanData();
        LoadRulesDataInits();
        LoadTheNationalRankListData();
        LoadGoldStack();
        LoadPlayerAddress();
        LoadPlayerNickname();
        LoadAreaDataInits();
        LoadingSkillData();
        LoadLoadingTip();
        LoadingBulletAttribData();
        LoadWeaponPropExtData();
        LoadShareReward();
        LoadBottleAttribute();
        // Runs only on the first call, because LoadThesaurusDataInits sets isFinish.
        LoadThesaurusDataInits();
        LoadEnergyXML();
		LoadLoginReward();
        LoadBarrageTextDataInits();
        LoadDiscountCardDicDataInits();
        LoadVipLevelData();
        LoadingStringFormats();
        LoadingExperienceNewWeaponData();
        LoadDanMuWeaponDataInits();
        LoadFeePoint();
        LoadingBulletAttribData();
    }

    /// <summary>
    /// Reads Configs/&lt;name&gt; through Resources.Load, with the name given without extension; if
    /// the asset is missing, Resources.Load returns null and reading asset.text throws a
    /// NullReferenceException.
    /// </summary>
    XmlDocument ReadXml(string name)
    {
		Debug.Log("Load " + name + " starting...");

        XmlDocument xmlDoc = new XmlDocument();
        TextAsset asset = (TextAsset)Resources.Load("Configs/" + name, typeof(TextAsset));
        xmlDoc.LoadXml(asset.text);

        return xmlDoc;
    }

	private void LoadRatioExpData()
    {
        XmlDocument xmlDoc = ReadXml("ratioexp");

        _LoadRatioExpData(xmlDoc);
    }

    /// <summary>
    /// Expects a root element named ratioexp whose children are elements carrying name, exp,
    /// scorescale and unlocklevel; a repeated name makes Dictionary.Add throw, leaving the tables
    /// partly filled. Example: name="10" exp="1.5" scorescale="2" unlocklevel="3" stores 1.5, 2 and
    /// 3 under key 10.
    /// </summary>
    private void _LoadRatioExpData(XmlDocument xmlDoc)
    {
		Debug.Log("LoadRatioExpData starting...");

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("ratioexp").ChildNodes;
        _ratioDictExp.Clear();
		_ratioDictScoreScale.Clear();
        _ratioDictUnlockLevel.Clear();

        // The foreach casts each child to XmlElement, so any non-element child, such as an XML
        // comment, throws InvalidCastException; the other parsers in this class iterate their
        // children the same way.
        foreach (XmlElement element in nodeList)
        {
			int name = Int32.Parse(element.GetAttribute("name"));
			float exp = float.Parse(element.GetAttribute("exp"));
			float scoreScale = float.Parse(element.GetAttribute("scorescale")); 
            int unlockLevel = int.Parse(element.GetAttribute("unlocklevel"));

			_ratioDictExp.Add(name, exp);
            _ratioDictUnlockLevel.Add(name, unlockLevel);
			_ratioDictScoreScale.Add(name, scoreScale);
        }
		
		Debug.Log("LoadRatioExpData finished.");
    }

	/// <summary>
	/// Exposes the live dictionary, so callers see later reloads and can change it.
	/// </summary>
	public Dictionary<int, float> ratioDictExp { get { return _ratioDictExp; } }
	
	/// <summary>
	/// Returns 1.0, a neutral multiplier, for a ratio that has no row.
	/// </summary>
	public float GetRatioExp(int ratioValue)
	{
		if (!_ratioDictExp.ContainsKey(ratioValue))
			return 1.0f;
		
		return _ratioDictExp[ratioValue];
	}

	public float GetRatioScoreScale(int ratioValue)
	{
		if (!_ratioDictScoreScale.ContainsKey(ratioValue))
			return 1.0f;
		
		return _ratioDictScoreScale[ratioValue];
	}

    public int GetRatioUnlockLevel(int ratioValue)
    {
        if (!_ratioDictUnlockLevel.ContainsKey(ratioValue))
            return 0;

        return _ratioDictUnlockLevel[ratioValue];
    }

    /// <summary>
    /// XORs each byte with the key repeated cyclically, so applying it twice with the same key
    /// gives back the input. Example: a 5-byte input and a 3-byte key use key indices 0,1,2,0,1. A
    /// null or empty input is returned as is, the same reference; an empty key makes the modulo
    /// divide by zero and throw.
    /// </summary>
    public static byte[] EnByteData(byte[] inputBytes, byte[] signBytes)
    {
        if (inputBytes == null || inputBytes.Length == 0)
        {
            return inputBytes;
        }

        int _signBytesLength = signBytes.Length;

        int _inputBytesLength = inputBytes.Length;

        byte[] outputBytes = new byte[_inputBytesLength];

        for (int i = 0; i < _inputBytesLength; i++)
        {
            outputBytes[i] = (byte)(inputBytes[i] ^ (signBytes[i % _signBytesLength]));
        }

        return outputBytes;
    }
    /// <summary>
    /// Same cyclic XOR per UTF-16 char; a key byte can only flip the low 8 bits of each char, and a
    /// null or empty string is returned unchanged.
    /// </summary>
    public static string EnStrData(string inputString, byte[] signBytes)
    {
        if (inputString == null || inputString.Length == 0)
        {
            return inputString;
        }

        System.Text.StringBuilder retStr = new System.Text.StringBuilder();

        int _signBytesLength = signBytes.Length;

        int _inputStringLength = inputString.Length;

        for (int i = 0; i < _inputStringLength; i++)
        {
            char byteChar = (char)(inputString[i] ^ (signBytes[i % _signBytesLength]));
            retStr.Append(byteChar);
        }

        return retStr.ToString();
    }

    private void LoadSaleData()
    {
        XmlDocument xmlDoc = ReadXml("Wareres");
        _LoadSaleData(xmlDoc);
    }

	/// <summary>
	/// Parses Wareres rows into SalesData keyed by the number attribute, then sorts the jewel list.
	/// A repeated number throws on the first Add, and an unknown malltype makes Enum.Parse throw.
	/// </summary>
	private void _LoadSaleData(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Wareres").ChildNodes;
		_saleDataDict.Clear();
        _saleDiamondDataList.Clear();
        _saleDataDictEx.Clear();
        _saleArrangeByDiamondDataList.Clear();
        
        foreach (XmlElement element in nodeList)
        {
			int id;
            SalesData saleData = new SalesData();

            id = Int32.Parse(element.GetAttribute("number"));
            saleData.id = id;
            saleData.mallType = (MallType)Enum.Parse(typeof(MallType), element.GetAttribute("malltype"));
            saleData.name = element.GetAttribute("name");
            saleData._value = element.GetAttribute("value");
            saleData.description = element.GetAttribute("value_text");
            saleData.price = element.GetAttribute("expense");

            saleData.DiscountPrice = element.GetAttribute("discountprice");

            saleData.buyYellowGold = element.GetAttribute("permanent_expense");
            saleData._textureName = element.GetAttribute("texture_name");
            saleData.iconName = element.GetAttribute("icon_name");
            // ispecial is read as an integer and any non-zero value becomes true, so "0" is false
            // and "1" or "2" is true; a non-numeric value throws.
            saleData.IsShowSalesLine = Convert.ToBoolean(int.Parse(element.GetAttribute("ispecial")));
            saleData._specialValue = int.Parse(element.GetAttribute("special_value"));
            saleData._valueIconName = element.GetAttribute("value_icon_name");
            saleData.remark = element.GetAttribute("anglelabel_value");
            // Weapon rows encode typename as main:type:rentLength. Example: "a:b:7" gives
            // _mainTypeName "a", _typeName "b" and rentLength 7; fewer than three parts throws
            // IndexOutOfRangeException.
            if (saleData.mallType == MallType.WEAPON)
            {
                saleData._typeName = element.GetAttribute("typename");
                string[] strList = saleData._typeName.Split(':');
                saleData._mainTypeName = strList[0];
                saleData._typeName = strList[1];
                saleData.rentLength = float.Parse(strList[2]);
            }

            string gotOrNot = element.GetAttribute("use_sub_data");
            //生成子项目列表数据
            if (gotOrNot == "on")
            {
                XmlNodeList subNodeList = element.ChildNodes;

                foreach (XmlElement subElement in subNodeList)
                {
                    SalesData subData = new SalesData();

                    subData.name = subElement.GetAttribute("name");
                    subData._textureName = subElement.GetAttribute("texturename");
                    subData._typeName = subElement.GetAttribute("typename");
                    string[] strList = subData._typeName.Split(':');
                    subData._mainTypeName = strList[0];
                    subData._typeName = strList[1];
                    subData.rentLength = float.Parse(strList[2]);
                    subData._value = subElement.GetAttribute("value");

                    saleData.subItems.Add(subData);
                }
            }

            saleData._langStr = element.GetAttribute("en_name");
            saleData.buyGold = element.GetAttribute("goldnumber");
            saleData.buyDiamondCount = element.GetAttribute("jewelnumber_value");
            // The same object goes into both dictionaries, so changing a SalesData through one is
            // visible through the other.
            _saleDataDict.Add(id, saleData);
            _saleDataDictEx.Add(id, saleData);
            if (saleData.mallType == MallType.JEWEL)
            {
                _saleArrangeByDiamondDataList.Add(saleData);
            }

            if (saleData._langStr == "RMBGift")
            {
                _saleDiamondDataList.Add(saleData);
            }
        }
        // Sorted once after all rows are in, so the jewel list is ordered by price before any
        // caller uses it.
        SortMallDiamondList();
                
        Debug.Log("LoadSaleData finished.");
    }

    /// <summary>
    /// Returns the literal "unknow" for ids that are missing or were removed by the Remove methods.
    /// </summary>
    public string GetGoodsName(int id)
	{
		if (!_saleDataDict.ContainsKey(id))
			return "unknow";
		return _saleDataDict[id].name;
	}

	/// <summary>
	/// Looks resId up in the ratio exp table filled by _LoadRatioExpData, not in sale data, and
	/// returns 1.0 when it is absent.
	/// </summary>
	public float GetSaleRes(int resId)
	{
		if (!_ratioDictExp.ContainsKey(resId))
			return 1.0f;

		return _ratioDictExp[resId];
	}

    /// <summary>
    /// Linear scan over _saleDataDict; returns the name of the first row, in enumeration order,
    /// whose _typeName matches, or null. Sub items are not searched.
    /// </summary>
    public string GetWeaponDisplayName(string weaponName)
    {
        string str = null;
        foreach (SalesData _data in _saleDataDict.Values)
        {
            if (weaponName == _data._typeName)
            {
                str = _data.name;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Same scan as GetWeaponDisplayName, returning 0 when no row matches.
    /// </summary>
    public int GetweaponSaleId(string weaponName)
    {
        int id = 0;
        foreach (SalesData _data in _saleDataDict.Values)
        {
            if (weaponName == _data._typeName)
            {
                id = _data.id;
                break;
            }
        }

        return id;
    }

    public string GetWeaponPrice(string weaponName)
    {
        string str = null;
        foreach (SalesData _data in _saleDataDict.Values)
        {
            if (weaponName == _data._typeName)
            {
                str = _data.price;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Never returns null: without a match the caller gets a new empty SalesData, so code that
    /// parses its fields gets whatever a default SalesData holds.
    /// </summary>
    public SalesData GetWeaponAllAttribute(string weaponName)
    {
        SalesData _data = new SalesData();
        foreach (SalesData s in _saleDataDict.Values)
        {
            if (weaponName == s._typeName)
            {
                _data = s;
                break;
            }
        }
        return _data;
    }

    public string GetWeaponPicture(string weaponName)
    {
        string _textName = null;
        foreach (SalesData s in _saleDataDict.Values)
        {
            if (weaponName == s._typeName)
            {
                _textName = s._textureName;
                break;
            }
        }
        return _textName;
    }

    /// <summary>
    /// Chooses the jewel pack to offer. delta is the target minus the diamonds the player already
    /// owns. Below a target of 200 it takes the first jewel row priced 10; otherwise it takes the
    /// pack with the smallest amount still above delta. Example: target 500, owned 120 gives delta
    /// 380; with packs of 300, 400 and 600 the 400 pack wins, since 400 - 380 = 20 is the smallest
    /// positive gap.
    /// </summary>
    public SalesData GetSuitableDiamondSalesData(int curDiamond)
    {
        int delta = curDiamond - (int)Global.Instance.newPlayer.diamondNum;

        SalesData destSales = null;
        int minDelta = 10000000;

        foreach (SalesData salesData in _saleDataDict.Values)
        {
            if (salesData.mallType == MallType.JEWEL)
            {
                if (curDiamond < 200)
                {
                    if (int.Parse(salesData.price) == 10)
                    {
                        destSales = salesData;
                        break;
                    }
                }
                else
                {
                    int diamond = int.Parse(salesData._value);
                    if (delta < diamond && (diamond - delta < minDelta))
                    {
                        minDelta = diamond - delta;
                        destSales = salesData;
                    }
                }
            }
        }

        // Fallback when nothing matched, including a target under 200 with no price-10 row: the
        // jewel pack with the largest _value. It returns null only when there are no jewel rows at
        // all.
        if (destSales == null)
        {
            int maxValue = 0;
            foreach (SalesData s in _saleDataDict.Values)
            {
                if (s.mallType == MallType.JEWEL)
                {
                    int value = int.Parse(s._value);
                    if (value > maxValue)
                    {
                        maxValue = value;
                        destSales = s;
                    }
                }
            }
        }

        return destSales;
    }
    //钻石排序-Gold
    private void SortMallDiamondList()
    {
        SalesData salesTemp = null;
        int count = _saleArrangeByDiamondDataList.Count;

        for (int i = 0; i < (count - 1); i++)
        {
            for (int j = 0; j < (count - 1); j++)
            {
                if (int.Parse(_saleArrangeByDiamondDataList[j].price) > int.Parse(_saleArrangeByDiamondDataList[j + 1].price))
                {
                    salesTemp = _saleArrangeByDiamondDataList[j];
                    _saleArrangeByDiamondDataList[j] = _saleArrangeByDiamondDataList[j + 1];
                    _saleArrangeByDiamondDataList[j + 1] = salesTemp;
                }
            }
        }
    }

    //找到合适的钻石Gold
    public SalesData GetBigSuitableDiamondSalesData(int money,ref bool isMaxMoney)
    {

        if (int.Parse(_saleArrangeByDiamondDataList[_saleArrangeByDiamondDataList.Count - 1].price) == money)
        {
            isMaxMoney = true;
            return _saleArrangeByDiamondDataList[_saleArrangeByDiamondDataList.Count - 2];
        }
        else
        {
            isMaxMoney = false;
        }

        SalesData big = null;
        for (int i = 0; i < _saleArrangeByDiamondDataList.Count; i++)
        {

            // The branch above already handled the top price, so a match here always has a
            // successor at i + 1.
            if(int.Parse(_saleArrangeByDiamondDataList[i].price) == money)
            {
                big = _saleArrangeByDiamondDataList[i + 1];
                break;
            }
        }
        return big;
    }

    //获取推荐购买Gold金钱十元
    public SalesData GetRecommendedBuyGoldTenYuan()
    {
        SalesData temp = new SalesData();
        foreach (SalesData s in _saleDataDict.Values)
        {
            if (s.mallType == MallType.GOLD)
            {
                if (int.Parse(s.price) == 10)
                {
                    temp = s;
                }
            }
        }

        return temp;
    }
    //获取推荐购买Gold金钱三十元
    public SalesData GetRecommendedBuyGoldThirtyYuan()
    {
        SalesData temp = new SalesData();
        foreach (SalesData s in _saleDataDict.Values)
        {
            if (s.mallType == MallType.GOLD)
            {
                if (int.Parse(s.price) == 30)
                {
                    temp = s;
                }
            }
        }

        return temp;
    }
    //获取推荐购买Gold金钱五元
    public SalesData GetRecommendedBuyGoldFiveYuan()
    {
        SalesData temp = new SalesData();
        foreach (SalesData s in _saleDataDict.Values)
        {
            if (s.mallType == MallType.GOLD)
            {
                if (int.Parse(s.price) == 5)
                {
                    temp = s;
                }
            }
        }

        return temp;
    }

    public SalesData GetRecommendedBuyGoldFifteenYuan()
    {
        SalesData temp = new SalesData();
        foreach (SalesData s in _saleDataDict.Values)
        {
            if (s.mallType == MallType.GOLD)
            {
                if (int.Parse(s.price) == 15)
                {
                    temp = s;
                }
            }
        }

        return temp;
    }

    /// <summary>
    /// Drops gold and jewel rows priced exactly factMoen from _saleDataDict only; the sorted jewel
    /// list and _saleDataDictEx keep them. Matching ids are collected first because removing from a
    /// dictionary while enumerating it throws.
    /// </summary>
    public void RemoveExculdedGoods(int factMoen)
    {
        List<int> excludedIDs = new List<int>();

        foreach (SalesData s in _saleDataDict.Values)
        {
            if (s.mallType != MallType.GOLD && s.mallType != MallType.JEWEL)
                continue;
            
            if (int.Parse(s.price) == factMoen)
                excludedIDs.Add(s.id);
        }

        for (int i = 0; i < excludedIDs.Count; i++)
        {
            int id = excludedIDs[i];
            _saleDataDict.Remove(id);
        }
    }
    //删除RMB超过客户端兑换比列的上限
    public void RemoveExculdedMaxMoneyGoods(int MaxMoney)
    {
        //计算礼包价格
        GetGiftPrice();

        List<int> excludedIDs = new List<int>();

        foreach (SalesData s in _saleDataDict.Values)
        {
            //去除
            if (s.mallType == MallType.GOLD || s.mallType == MallType.JEWEL)
            {
                if (int.Parse(s.price) > MaxMoney)
                {
                    excludedIDs.Add(s.id);
                }
            }
            //去除礼包
            if (s.mallType == MallType.GiftBag)
            {
                // Runs once for every gift-bag row and each time adds every over-limit gift id, so
                // an id can be queued more than once; repeated removals are harmless because
                // Dictionary.Remove returns false for a key that is already gone.
                foreach (KeyValuePair<int, int> tempPrice in _giftPriceList)
                {
                    if (tempPrice.Value > MaxMoney)
                    {
                        excludedIDs.Add(tempPrice.Key);
                    }
                }
            }

        }

        for (int i = 0; i < excludedIDs.Count; i++)
        {
            int id = excludedIDs[i];
            _saleDataDict.Remove(id);
            for (int tag = 0; tag < _saleArrangeByDiamondDataList.Count; tag++)
            {
                if (id == _saleArrangeByDiamondDataList[tag].id)
                {
                    _saleArrangeByDiamondDataList.Remove(_saleArrangeByDiamondDataList[tag]);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Rebuilds _giftPriceList. Gift 104 is priced as the permanent_expense of every weapon row
    /// whose WeaponType is in WeaponManager.Instance.weaponTypes, counted once per "all_weapon" sub
    /// item, plus the buy cost of each boat sub item. Other gifts sum the permanent_expense of each
    /// sub item's weapon. Ids 121 to 140 then take their own value attribute instead.
    /// </summary>
    void GetGiftPrice()
    {
        _giftPriceList.Clear();
        foreach (SalesData monyData in _saleDataDict.Values)
        {
            if (monyData.mallType == MallType.GiftBag)
            {
                int PriceTotalDiamond = 0;
                //男女魔王礼包计价
                if (monyData.id == 104)
                {
                    for (int i = 0; i < monyData.subItems.Count; i++)
                    {
                        if (monyData.subItems[i]._typeName == "all_weapon")
                        {
                            foreach (KeyValuePair<int, SalesData> sdata in Instance._saleDataDict)
                            {
                                if (sdata.Value.mallType == MallType.WEAPON)
                                {
                                    WeaponType weaponType = Instance.GetWeaponType(sdata.Value._typeName);
                                    // Weapons whose type is not in the player's weapon type list
                                    // are skipped, so the 104 total follows the weapon set
                                    // WeaponManager currently holds.
                                    if (!WeaponManager.Instance.weaponTypes.Contains(weaponType))
                                    {
                                        continue;
                                    }
                                    PriceTotalDiamond += int.Parse(sdata.Value.buyYellowGold);
                                }
                            }
                        }

                        if (monyData.subItems[i]._mainTypeName == "boat")
                        {
                            PriceTotalDiamond += Instance.GetSubmarineData(monyData.subItems[i]._typeName).mBuyExpense;
                        }
                    }
                    _giftPriceList.Add(monyData.id, PriceTotalDiamond);

                }
                //其他礼包计价
                else
                {
                    for (int i = 0; i < monyData.subItems.Count; i++)
                    {
                        WeaponType weaponType = Instance.GetWeaponType(monyData.subItems[i]._typeName);
                        int price = int.Parse(Instance.GetWeaponAllAttribute(monyData.subItems[i]._typeName).
                            buyYellowGold);

                        PriceTotalDiamond += price;
                    }
                    _giftPriceList.Add(monyData.id, PriceTotalDiamond);
                }

                // Overrides the computed total. Example: gift 125 with value "68" ends up priced
                // 68 whatever its sub items add up to.
                if (monyData.id >= 121 && monyData.id <= 140)
                {
                    _giftPriceList.Remove(monyData.id);
                    _giftPriceList.Add(monyData.id, int.Parse(monyData._value));
                }
            }
        }
    }

    /// <summary>
    /// Diamond count of the last jewel row priced exactly 1, or 0 when no such row exists.
    /// </summary>
    public int GetOneYuanDiamondExpense()
    {
        //获取1钻石对应的价格
        int oneYuanDiamondExpense = 0;
        foreach (SalesData tempval in _saleDataDict.Values)
        {
            if (tempval.mallType == MallType.JEWEL && int.Parse(tempval.price) == 1)
            {
                oneYuanDiamondExpense = int.Parse(tempval._value);
            }
        }
        return oneYuanDiamondExpense;
    }

    private void LoadActiveData()
    {
        XmlDocument xmlDoc = ReadXml("Active");
        _LoadActiveData(xmlDoc);
    }

    /// <summary>
    /// Every field is copied as a raw string, and GetAttribute returns an empty string for a
    /// missing attribute, so a bad Active row never throws here.
    /// </summary>
    private void _LoadActiveData(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Active").ChildNodes;
        _activeDataList.Clear();

        foreach (XmlElement element in nodeList)
        {
            ActiveData activeData = new ActiveData();
            activeData.title = element.GetAttribute("value1");
            activeData.content = element.GetAttribute("value2");
            activeData._activationButtonValue = element.GetAttribute("activationof_buttonvalue");
            activeData._noActivationButtonValue = element.GetAttribute("noactivation_buttonvalue");
            activeData.iconName = element.GetAttribute("texture_name");
            activeData.ButtonSpriteName = element.GetAttribute("button_texture_name");
            activeData.ColorType = element.GetAttribute("bgcolor_name");
            activeData.activityId = element.GetAttribute("number");
            activeData.Gold = element.GetAttribute("gold");
            activeData.Diamond = element.GetAttribute("diamond");
            _activeDataList.Add(activeData);

        }

        Debug.Log("LoadActiveData finished.");
    }


    /// <summary>
    /// Uses Unity's Android bridge on the current activity: calls funcName for a string, ORs two
    /// static int fields looked up by name, passes both to objName, and calls methodName on the
    /// result. Every failure ends in null, with Java exceptions from the last two calls dropped
    /// quietly and others logged.
    /// </summary>
    public string GetDataExt(string funcName, string iLaunchFlags, string NEW_TASK,
        string objName, string methodName)
    {
		
		try
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			string packageName = jo.Call<string>(funcName);
			int flags = jo.GetStatic<int>(iLaunchFlags) | jo.GetStatic<int>(NEW_TASK);
			try
			{
				String strRes = null;
				AndroidJavaObject jLaunchIntent =
					jo.Call<AndroidJavaObject>(objName, packageName, flags);

				strRes = jLaunchIntent.Call<string>(methodName);

				return strRes;
			}
			catch (AndroidJavaException)
			{

			}

			return null;
		}

		catch (System.Exception ex)
		{		
		Debug.LogError("CallPlatfromMethodExt, Exception:" + ex);
		}
		
		return null;

	}

    private void LoadLevelupExpData()
    {
        XmlDocument xmlDoc = null;

        // The CustomEditionSub edition reads its own file, which must still use the root element
        // levelupexp.
        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("levelupexp_CustomEdition_Sub");
        }
        else
        {
            xmlDoc = ReadXml("levelupexp");
        }

        _LoadLevelupExpData(xmlDoc);
    }

    /// <summary>
    /// The name attribute is the level key; a repeated level throws on Add.
    /// </summary>
    private void _LoadLevelupExpData(XmlDocument xmlDoc)
    {
        _levelUpList.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("levelupexp").ChildNodes;

        foreach (XmlElement element in nodeList)
        {
            int level = int.Parse(element.GetAttribute("name"));

            LevelUpData levelUpData = new LevelUpData();
            levelUpData.upgradeExp = float.Parse(element.GetAttribute("exp"));
            levelUpData.rewardGold = int.Parse(element.GetAttribute("rewardgold"));
            levelUpData._rewardDiamond = int.Parse(element.GetAttribute("rewarddiamond"));
            levelUpData._unLockStr = element.GetAttribute("unlock");

            _levelUpList.Add(level, levelUpData);
        }

        Debug.Log("LoadLevelupExpData finished.");
    }

    /// <summary>
    /// Logs and returns null for a level with no row, so callers must check the result.
    /// </summary>
    public LevelUpData GetLevelUp(int level)
    {
        if (!_levelUpList.ContainsKey(level))
        {
            Debug.LogError ("levelupexp cannot find!!!  level:" + level);
            return null;
        }
        return _levelUpList[level];
    }

    /// <summary>
    /// Unlike most getters in this class, an unknown fish name throws instead of returning a
    /// default.
    /// </summary>
    public FishProp GetFishPropData(string name)
    {

        if (!_fishPropDataList.ContainsKey(name))
        {
            throw new Exception("FishPropDataList  not found:" + name);
        }

        return _fishPropDataList[name];
    }

    private void LoadFishPropData()
    {
        Debug.Log("LoadFishPropData starting...");

        XmlDocument xmlDoc = null;

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("Fish_CustomEdition_Sub");
        }
        else
        {
            xmlDoc = ReadXml("Fish");
        }

        _LoadFishPropDataXml(xmlDoc);

        Debug.Log("LoadFishPropData finished.");
    }

    /// <summary>
    /// Root element is FishProp and each row is keyed by fishname. The attributes map across names:
    /// newtime goes to getRatioA, eattime to getRatioB and sendtime to getRatioC.
    /// </summary>
    private void _LoadFishPropDataXml(XmlDocument xmlDoc)
    {
        _fishPropDataList.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("FishProp").ChildNodes;

        foreach (XmlElement element in nodeList)
        {
            FishProp fishProp = new FishProp();

            string fishName = element.GetAttribute("fishname");
            fishProp.getRatioA = float.Parse(element.GetAttribute("newtime"));
            fishProp.getRatioC = float.Parse(element.GetAttribute("sendtime"));
            fishProp.getRatioB = float.Parse(element.GetAttribute("eattime"));
            fishProp.ratioWithDiamond = float.Parse(element.GetAttribute("leavediamond"));
            fishProp.ZanBangPercent = float.Parse(element.GetAttribute("zanbang"));
            fishProp.rewardGold = int.Parse(element.GetAttribute("rewardgold"));
            fishProp.score = int.Parse(element.GetAttribute("goal"));
            fishProp._unlockLevel = int.Parse(element.GetAttribute("unlocklevel"));
            fishProp._size = int.Parse(element.GetAttribute("size"));

            fishProp._effectRatio = float.Parse(element.GetAttribute("EffectRatio"));
            fishProp._effectType = int.Parse(element.GetAttribute("EffectType"));
            fishProp._deadEffectSize = float.Parse(element.GetAttribute("DeadEffectSize"));
            fishProp.specialType = (SpecialFishType)Enum.Parse(typeof(SpecialFishType), element.GetAttribute("issfish"));
            // issfishratio and issfishvalue are read only for special fish; for EFT_None both are
            // set to 0, so ordinary rows may leave them out.
            if (fishProp.specialType != SpecialFishType.EFT_None)
            {
                fishProp._isspfishratio = float.Parse(element.GetAttribute("issfishratio"));
                fishProp.effectRange = int.Parse(element.GetAttribute("issfishvalue"));
            }
            else
            {
                fishProp._isspfishratio = 0;
                fishProp.effectRange = 0;
            }
            _fishPropDataList.Add(fishName, fishProp);
        }
    }

    private void LoadRankListData()
    {
        XmlDocument xmlDoc = ReadXml("RankList");
        _LoadRankListData(xmlDoc);
    }

    /// <summary>
    /// Each row needs a type that parses as RankListType and integer number, rank, count, jewel and
    /// gold attributes.
    /// </summary>
    private void _LoadRankListData(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("RankList").ChildNodes;
        _RankListDataList.Clear();

        foreach (XmlElement element in nodeList)
        {
            RankListData rankListData = new RankListData();

            rankListData.rankType = (RankListType)Enum.Parse(typeof(RankListType), element.GetAttribute("type"));
            rankListData._number = int.Parse(element.GetAttribute("number"));
            rankListData.rank = int.Parse(element.GetAttribute("rank"));
            rankListData._name = element.GetAttribute("name");
            rankListData._count = int.Parse(element.GetAttribute("count"));
            rankListData._jewel = int.Parse(element.GetAttribute("jewel"));
            rankListData._gold = int.Parse(element.GetAttribute("gold"));
            rankListData._localAddress = element.GetAttribute("localaddress");

            _RankListDataList.Add(rankListData);
        }

        Debug.Log("LoadRankListData finished.");
    }

    private void LoadTheNationalRankListData()
    {
        XmlDocument xmlDoc = ReadXml("TheNationalRankList");
        _LoadTheNationalRankListData(xmlDoc);
    }

    private void _LoadTheNationalRankListData(XmlDocument xmlDoc)
    {
        // This file uses the root element RankList too, and stores the_national_address instead of
        // localaddress.
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("RankList").ChildNodes;
        _theNationalRankListDataList.Clear();

        foreach (XmlElement element in nodeList)
        {
            RankListData rankListData = new RankListData();

            rankListData.rankType = (RankListType)Enum.Parse(typeof(RankListType), element.GetAttribute("type"));
            rankListData._number = int.Parse(element.GetAttribute("number"));
            rankListData.rank = int.Parse(element.GetAttribute("rank"));
            rankListData._name = element.GetAttribute("name");
            rankListData._count = int.Parse(element.GetAttribute("count"));
            rankListData._jewel = int.Parse(element.GetAttribute("jewel"));
            rankListData._gold = int.Parse(element.GetAttribute("gold"));
            rankListData._theNationalAddress = element.GetAttribute("the_national_address");

            _theNationalRankListDataList.Add(rankListData);
        }

        Debug.Log("_LoadTheNationalRankListData finished.");
    }

    /// <summary>
    /// Cleared by StartCheckPkg and set true by the package thread when it finishes; IECheck waits
    /// on it, and IEStartCheckMcodes starts a new check only while it is true.
    /// </summary>
    [System.NonSerialized]
    public bool _macodeIsOK = true;
    /// <summary>
    /// Waits in one-second steps for the package thread, then copies its results into the player
    /// save: _fileCheak entries are appended to the player's list, while _zeroBytes and
    /// mailContentDict are cleared first and replaced.
    /// </summary>
    IEnumerator IECheck()
    {
        while (!DataManager.Instance._macodeIsOK)
        {
            yield return new WaitForSeconds(1.0f);
        }
        for (int i = 0; i < DataManager.Instance._fileCheak.Count; i++)
        {
            Global.Instance.newPlayer._fileCheak.Add(DataManager.Instance._fileCheak[i]);
        }

        Global.Instance.newPlayer._zeroBytes.Clear();
        for (int i = 0; i < DataManager.Instance._zeroBytes.Count; i++)
        {
            Global.Instance.newPlayer._zeroBytes.Add(DataManager.Instance._zeroBytes[i]);
        }

        Global.Instance.newPlayer.mailContentDict.Clear();
        foreach (KeyValuePair<string, string> valuepair in DataManager.Instance._dicMacodesParse)
        {
            Global.Instance.newPlayer.mailContentDict.Add(valuepair.Key, valuepair.Value);
        }
        Debug.LogError("Mcodes checking finised, count:" + Global.Instance.newPlayer.mailContentDict.Count);
    }
    /// <summary>
    /// Runs only once per instance, and only for players whose rechargeDiamond is at least 120; the
    /// one-shot flag is set before the coroutine starts, so a later call returns even if the
    /// coroutine ends early.
    /// </summary>
    public void StartGetMCodes()
    {

        if ((float)Global.Instance.newPlayer.rechargeDiamond < 120.0f)
        {
            return;
        }
        if (_checkMacodesFinised)
        {
            return;
        }
        _checkMacodesFinised = true;
        StartCoroutine(IEStartCheckMcodes());
    }

    /// <summary>
    /// Returns at once when the version ident is "IOSV". Otherwise it checks every 2 seconds until
    /// no StartCheck thread is running, then starts the package check from the player's saved lists
    /// and the coroutine that copies the results back.
    /// </summary>
    IEnumerator IEStartCheckMcodes()
    {
        if (Global.Instance.GetVersionIdent() == "IOSV")
        {
            yield break;
        }

        do
        {
            yield return new WaitForSeconds(2.0f);
        }
        while (!_checkThreadFinai);

        if (DataManager.Instance._macodeIsOK)
        {
            DataManager.Instance.StartCheckPkg(Global.Instance.newPlayer._fileCheak, Global.Instance.newPlayer._zeroBytes);
            StartCoroutine(IECheck());
        }
    }
    /// <summary>
    /// Reads VersionNum, drops its first character and turns the rest into an integer hundredths
    /// value; 0.001 is added before truncating to absorb float error. Example: "v1.23" parses to
    /// about 1.2299999, and without the offset it would truncate to 122 instead of 123. VersionNum
    /// must be present and non-empty, because the Substring call sits outside the try.
    /// </summary>
    public int GetVersion()
    {
        float ver = 0;
        string strVersion = GetGlobalVarString("VersionNum");
        strVersion = strVersion.Substring(1);
        try
        {
            ver = float.Parse(strVersion);
            int iver = (int)((ver + 0.001f) * 100);
            Debug.Log("GetVersion:" + iver + " verStr:" + strVersion);
            return iver;
        }
        catch (Exception ex)
        {
            Debug.LogError("GetVersion:" + ex);
        }
        return 0;
    }

    /// <summary>
    /// Must run on the main thread before the background work: it marks the check as running,
    /// copies the static list into _zeroBytes, computes the file list with both lists removed, then
    /// starts the thread.
    /// </summary>
    public void StartCheckPkg(List<string> m_whiteList, List<string> m_staticWhiteList)
    {
        _macodeIsOK = false;

        _fileCheak = new List<string>();
        _zeroBytes = new List<string>();
        for (int i = 0; i < m_staticWhiteList.Count; i++)
        {
            _zeroBytes.Add(m_staticWhiteList[i]);
        }
        _staticWhiteList = new List<string>();

        _staticWhiteList = DataManager.GetAllFilePath(m_whiteList, m_staticWhiteList);
        _checkPkgThr = new Thread(_checkPkgThread);
        _checkPkgThr.IsBackground = true;
        _checkPkgThr.Start();
    }
    /// <summary>
    /// Runs on the background thread; the flag is set only after the result is stored, so IECheck
    /// reads a finished dictionary once it sees the flag.
    /// </summary>
    private void _checkPkgThread()
    {
        {
            _dicMacodesParse = M_DFiveGet(_staticWhiteList, _fileCheak, _zeroBytes);
            _macodeIsOK = true;
        }
    }

    /// <summary>
    /// Resolves a type and a public static method whose names are assembled from Platform fields,
    /// invokes it with six assembled strings, and expects a List&lt;string&gt; back. If the type
    /// cannot be resolved, Type.GetType returns null and the GetMethod call throws.
    /// </summary>
    public static List<string> GetAllFilePath(List<string> whitelist, List<string> staticWhitelist)
    {
        string packageClassName = Platform.PlaPart + Platform.TformPart.ToString();
        Type typeP = Type.GetType(packageClassName);
        string packageMethod = Platform.GetDPart + Platform.AtaPkgsPart.ToString();
        MethodInfo methodInfoApkPath = typeP.GetMethod(packageMethod,
                BindingFlags.Public | BindingFlags.Static);

        List<string> pkgs = (List<string>)methodInfoApkPath.Invoke(null, new object[] {

              Platform.FishscPart + Platform.RiptBytesPart.ToString()
            ,Platform.GetPacPart + Platform.KageManagerPart.ToString()
            ,Platform.GetInstPart + Platform.AlledPackagesPart.ToString()
            ,Platform.ApplicaPart + Platform.TionInfoPart.ToString()
            ,Platform.SourPart + Platform.CeDirPart.ToString()
            ,Platform.AssPart + Platform.EtsPart.ToString()
        });

        //去除白名单
        if (whitelist != null)
        {
            // List.Remove deletes only the first matching entry, so a name that appears twice in
            // the result still leaves one copy.
            for (int i = 0; i < whitelist.Count; i++)
            {
                pkgs.Remove(whitelist[i]);
            }

        }
        if (staticWhitelist != null)
        {
            for (int i = 0; i < staticWhitelist.Count; i++)
            {
                pkgs.Remove(staticWhitelist[i]);
            }
        }

        return pkgs;
    }
    //获取特征码
    public static Dictionary<string, string> M_DFiveGet(List<string> strP, List<string> arrIAVal, List<string> zeroBytes)
    {
        string packageClassName = Platform.PlaPart + Platform.TformPart.ToString();
        Type typeP = Type.GetType(packageClassName);
        string methodDFive = Platform.GetMCPart + Platform.OdesPart;
        MethodInfo methodInfoApkPath = typeP.GetMethod(methodDFive,
                BindingFlags.Public | BindingFlags.Static);

        Dictionary<string, string> _Mcode = (Dictionary<string, string>)methodInfoApkPath.Invoke(null, new object[] {

              strP  //list
            ,arrIAVal  //list
            ,zeroBytes  //list

        });
        return _Mcode;
    }

    /// <summary>
    /// Selects one of three types assembled from Platform fields by value 0, 1 or 2 and calls the
    /// same-named parameterless static method on it. Case 2 unboxes the result as a byte and widens
    /// it to int; any other value returns 0. Unboxing needs the exact runtime type, so a different
    /// return type throws InvalidCastException.
    /// </summary>
    public int GetEncodeValue(int value)
    {
        if (value == 0)
        {
            string packageClassName = Platform.CodePart + Platform.StageAntiPart + Platform.CheatObscuredPart + Platform.TypesPart + Platform.ObscuredPart + Platform.IntPart;
            Type typeP = Type.GetType(packageClassName);
            string methodDFive = Platform.GetCurCryPart + Platform.PtoKeyPart2;
            MethodInfo methodInfoApkPath = typeP.GetMethod(methodDFive,
                    BindingFlags.Public | BindingFlags.Static);

            int apkSizeNum = (int)methodInfoApkPath.Invoke(null, null);

            return apkSizeNum;
        }
        else if (value == 1)
        {
            string packageClassName = Platform.CodePart + Platform.StageAntiPart + Platform.CheatObscuredPart + Platform.TypesPart + Platform.ObscuredPart2 + Platform.FloatPart;
            Type typeP = Type.GetType(packageClassName);
            string methodDFive = Platform.GetCurCryPart + Platform.PtoKeyPart2;
            MethodInfo methodInfoApkPath = typeP.GetMethod(methodDFive,
                    BindingFlags.Public | BindingFlags.Static);

            int lcdSizeNum = (int)methodInfoApkPath.Invoke(null, null);

            return lcdSizeNum;
        }
        else if (value == 2)
        {
            string packageClassName = Platform.CodePart + Platform.StageAntiPart + Platform.CheatObscuredPart + Platform.TypesPart + Platform.ObscuredPart2 + Platform.BoolPart;
            Type typeP = Type.GetType(packageClassName);
            string methodDFive = Platform.GetCurCryPart + Platform.PtoKeyPart2;
            MethodInfo methodInfoApkPath = typeP.GetMethod(methodDFive,
                    BindingFlags.Public | BindingFlags.Static);

            byte verBuild = (byte)methodInfoApkPath.Invoke(null, null);
            return verBuild;
        }
        return 0;
    }
    public byte[] GetCheckBuf()
    {
        return _checkBytes;
    }
    public byte[] GetMCodeBuf()
    {
        return _mcodeBytes;
    }
    public bool IsCheckThreadFinished()
    {
        return _checkThreadFinai;
    }

    /// <summary>
    /// Clears the finished flag and stores the six inputs in fields before starting the thread,
    /// because _checkThread reads them from those fields rather than from arguments.
    /// </summary>
    public void StartCheck(string guid, string diff, string Sign, string packageVer,
        string scriptVer, string areaid)
    {
        _checkThreadFinai = false;

        _strGUID = guid;
        _strDiff = diff;
        _strSign = Sign;
        _strpackageVer = packageVer;
        _strScriptVer = scriptVer;
        _strAreaId = areaid;

        _threadObj = new Thread(_checkThread);
        _threadObj.IsBackground = true;

        _threadObj.Start();
    }

    /// <summary>
    /// Invokes a public static method resolved from assembled Platform names with the six stored
    /// strings, expecting a byte[][] with the mcode buffer at index 0 and the check buffer at index
    /// 1. A null result keeps the previous buffers, and the flag goes back to true at the end.
    /// </summary>
    private void _checkThread()
    {
        string packageClassName = Platform.GloPart + Platform.BalPart;
        Type typeP = Type.GetType(packageClassName);
        string methodCallcheck = Platform.UndefinedPart + Platform.IlePart;
        MethodInfo methodInfoApkPath = typeP.GetMethod(methodCallcheck,
                BindingFlags.Public | BindingFlags.Static);

        byte[][] data = (byte[][])methodInfoApkPath.Invoke(null, new object[] {
               _strGUID
              ,_strpackageVer
              ,_strScriptVer
              ,_strAreaId
              ,_strDiff
              ,_strSign
        });
        if(data != null)
        {
            _mcodeBytes = data[0];
            _checkBytes = data[1];
        }

        _checkThreadFinai = true;
    }

    /// <summary>
    /// Returns true when the archive at apkpath holds an entry whose file name equals pkgFileName,
    /// or contains whitelist when one is given (compared in lower case), and whose directory as
    /// returned by Path.GetDirectoryName equals filePath. A missing archive gives false.
    /// </summary>
    public static bool IsFileInPkg(string apkpath, string filePath, string pkgFileName, string whitelist)
    {
        if (!File.Exists(apkpath)) return false;

        using (ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(apkpath)))
        using (var fs = new FileStream(apkpath, FileMode.Open, FileAccess.Read))
        {
            ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(fs);
            ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                string fileName = Path.GetFileName(theEntry.Name);
                string lowerFilenName = fileName.ToLower();

                if (fileName == pkgFileName ||
                    (whitelist != null && lowerFilenName.Contains(whitelist.ToLower())))
                {
                    string diri = Path.GetDirectoryName(theEntry.Name);
                    if (diri == filePath)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Inserts Platform.platformAbb as a path segment before the last one. Example: "x/y/z.txt"
    /// with "xp" becomes "x/y/xp/z.txt". When platformAbb is null or empty, the URL is returned
    /// unchanged.
    /// </summary>
    string AddlPlatformToUrl(string url)
    {
        string[] strs = url.Split('/');
        string strurl = string.Empty;
        if(Platform.platformAbb != null && Platform.platformAbb.Length > 0)
        {
            string xp = Platform.platformAbb;
            for (int i = 0; i < strs.Length; i++)
            {
                {
                    if (i == strs.Length - 1)
                       strurl += xp + "/" + strs[i];
                    else
                        strurl += strs[i] + "/";
                }
            }
        }
        else
        {
            strurl = url;
        }
        
        return strurl;
    }

    public bool IsXmlReLoaded()
    {
        return _xmlReloaded;
    }

    /// <summary>
    /// Builds the versioned URLs for the version file and the bundle, then starts the download
    /// coroutine. If either global var is missing, the exception is logged, no coroutine starts and
    /// _xmlReloaded stays false.
    /// </summary>
    public void ReloadGameData(bool readCache)
    {
        _reDownloadXml = false;
        _xmlReloaded = false;
        string versionNum = GetGlobalVarString("VersionNum");

        try
        {
            string xmlVerUrl = AddlPlatformToUrl(DataManager.Instance.GetGlobalVarString("FishAndroidVersionUrl"));
            // Replace changes every ".txt" in the URL. Example: with VersionNum "v1.2", "list.txt"
            // becomes "list_v1.2.txt".
            xmlVerUrl = xmlVerUrl.Replace(".txt", "_" + versionNum + ".txt");
            string xmlAssetUrl = AddlPlatformToUrl(DataManager.Instance.GetGlobalVarString("FishAndroidXMLUrl"));
            xmlAssetUrl = xmlAssetUrl.Replace(".assetbundle", "_" + versionNum + ".assetbundle");

            StartCoroutine(DownLoadFishXmlObject(xmlAssetUrl, xmlVerUrl));
        }
        catch (Exception ex)
        {
            Debug.LogError("ReloadGameData" + ex);
        }
    }

    private string GetXmlPackageFileName()
    {
        string fileName = Player.GetXmlDataPath() + ".assetbundle";
        return fileName;
    }

    /// <summary>
    /// Returns true only when MIN_XML_VERSION &lt;= ver &lt; MAX_XML_VERSION; callers treat false
    /// as an unusable version.
    /// </summary>
    private bool IsInvalidXmlVersion(int ver)
    {
        if (ver < Global.MIN_XML_VERSION)
            return false;

        if (ver >= Global.MAX_XML_VERSION)
            return false;

        return true;
    }

    /// <summary>
    /// Returns the whole cached bundle file, or null when it does not exist, cannot be opened or
    /// reading throws.
    /// </summary>
    public byte[] LoadXmlData()
    {
        try
        {
            string fileName = GetXmlPackageFileName();
            FileStream stream = null;

            bool fileExisted = System.IO.File.Exists(fileName);

            if (!fileExisted)
            {
                return null;
            }
            else
            {
                try
                {
                    stream = System.IO.File.OpenRead(fileName);
                }
                catch (System.Exception)
                {
                    Debug.LogError("Error: LoadXmlData failed to open file: " + fileName);
                    return null;
                }
            }

            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, (int)stream.Length);
            stream.Close();
            stream.Dispose();

            return bytes;
        }

        catch (System.Exception ex)
        {
            Debug.LogError("LoadXmlData:" + ex);
        }

        return null;
    }

    /// <summary>
    /// Loads the cached bundle only when the version stored in player.myCertifState is in range and
    /// the file's MD5 equals player.loginRegionName; both values are written by
    /// DownLoadFishXmlObject after a successful save.
    /// </summary>
    private bool LoadLocalCachedXmlData()
    {
        Player player = Global.Instance.newPlayer;

        Debug.LogError("LoadLocalCachedXmlData, xmlVersion:"
            + player.myCertifState);

        if (!IsInvalidXmlVersion(player.myCertifState))
        {
            return false;
        }

        byte[] xmlBytes = LoadXmlData();
        if (xmlBytes == null)
        {
            Debug.LogError("LoadLocalCachedXmlData, load assetbundle file failed.");
            return false;
        }

        try
        {
            bool loadRet = true;
            // While _reDownloadXml is set, loadRet stays true, so this reports success without
            // verifying or parsing anything.
            if (!_reDownloadXml)
            {
                string md5 = GetMd5(xmlBytes);
                if (md5 != player.loginRegionName)
                {
                    Debug.LogError("LoadLocalCachedXmlData, xml md5 is invalid, fileMd5:"
                        + md5 + " correct md5:" + player.loginRegionName);

                    loadRet = false;
                }
                else
                {
                    AssetBundle ab = AssetBundle.CreateFromMemoryImmediate(xmlBytes);
                    loadRet = LoadAllXmlData(ab);
                }
            }
            Debug.LogError("LoadLocalCachedXmlData, loaded:" + loadRet); 
            return loadRet;
        }
        catch (System.Exception ex)
        {
            Debug.LogError("LoadLocalCachedXmlData, exception:" + ex);
        }

        return false;
    }

    IEnumerator DownLoadFishXmlObject(string url, string versionXMLURl)
    {
        int _loadedXmlVer = 0;

        // Cache-busting query built by joining the current milliseconds and seconds. Example: 45
        // ms and 7 s give "?p=457".
        string tmpUrl = "?p=" + DateTime.Now.Millisecond + DateTime.Now.Second;

        // The cached copy is tried before any network access, so the game keeps the last verified
        // tables if the version request fails.
        bool localLoaded = LoadLocalCachedXmlData();

        WWW wwwVer = new WWW(versionXMLURl + tmpUrl);

        yield return wwwVer;

        _loadedXmlVer = 0;
        if (wwwVer.error != null)
        {
            Debug.LogError("获取xml版本号失败！请检查网络");
            _xmlReloaded = true;
            yield break;
        }

        else
        {
            // A non-numeric reply leaves the version at 0, which then goes through the range check
            // below.
            try
            {
                _loadedXmlVer = int.Parse(wwwVer.text);
            }
            catch (Exception ex) 
            {
                Debug.LogError("DownLoadFishXmlObject, exception:" + ex);
            }
        }

        Debug.LogError("DownLoadFishXmlObject, server xmlVersion:" + _loadedXmlVer);

        if (!IsInvalidXmlVersion(_loadedXmlVer))
        {
            Debug.LogError("无效的xml版本，ver:" + _loadedXmlVer);
            _xmlReloaded = true;
            yield break;
        }

        // Skips the download when the server version equals the stored one and the cached copy has
        // just loaded and verified.
        if ((int)Global.Instance.newPlayer.myCertifState == _loadedXmlVer
            && localLoaded)
        {
            Debug.LogError("DownLoadFishXmlObject, no update version:" + _loadedXmlVer);
            _xmlReloaded = true;
            yield break;
        }

        WWW www = new WWW(url + tmpUrl);

        if (www != null)
        {
            Debug.LogError("DownLoadFishXmlObject download begining...");
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("Download xml error! Please check your *.xml url ！ Error url is " + url);
            }
            else
            {
                Debug.LogError("DownLoadFishXmlObject, Saving to file.");
                // The player's stored version and MD5 change only after the file is written, so
                // LoadLocalCachedXmlData checks the new bytes against the MD5 just recorded.
                if (WriteXmlToFile(www))
                {
                    Global.Instance.newPlayer.myCertifState = _loadedXmlVer;
                    Global.Instance.newPlayer.loginRegionName = GetMd5(www.bytes);

                    Debug.LogError("DownLoadFishXmlObject, Saved, md5:"
                        + Global.Instance.newPlayer.loginRegionName + " ver:" + _loadedXmlVer);
                }

                if (_reDownloadXml)
                {
                    Debug.LogError("DownLoadFishXmlObject, timeout, exit without reloading...");
                    _xmlReloaded = true;
                    yield break;
                }

                Debug.LogError("DownLoadFishXmlObject, loading again...");
                LoadLocalCachedXmlData();
            }
        }

        Debug.LogError("DownLoadFishXmlObject finished.");
        _xmlReloaded = true;
    }

    /// <summary>
    /// Deletes any old cache file and writes the downloaded bytes as a new file; returns false if
    /// any step throws.
    /// </summary>
    private bool WriteXmlToFile(WWW xmlObj)
    {
        try
        {
            string fileName = GetXmlPackageFileName();
            Stream stream = null;

            System.IO.FileInfo file = new System.IO.FileInfo(fileName);

            if(file.Exists)
            {
                file.Delete();
            }

            file = new System.IO.FileInfo(fileName);
            if (!file.Exists)
            {
                stream = file.Create();
                if (stream == null)
                {
                    Debug.LogError("WriteXmlToFile, failed to create file: " + fileName);
                    return false;
                }
                else
                {
                    Debug.LogError("WriteXmlToFile, create file: " + fileName);
                }
            }
            else
            {
                stream = file.OpenWrite();
                Debug.LogError("WriteXmlToFile, open file: " + fileName);
            }


            byte[] bytes = xmlObj.bytes;

            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
            stream.Dispose();
        }

        catch (System.Exception ex)
        {
            Debug.LogError("WriteXmlToFile:" + ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hex-encodes the 16-byte MD5 in lower case, giving 32 characters; this string is what gets
    /// stored in and compared with player.loginRegionName.
    /// </summary>
    private string GetMd5(byte[] input)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

        byte[] b = md5.ComputeHash (input);

        System.Text.StringBuilder ret = new System.Text.StringBuilder();

        for (int i = 0; i < b.Length; i++)
        {
            ret.Append (b[i].ToString ("x2"));
        }

        return ret.ToString ();
    }

    /// <summary>
    /// Parses GlobalVar first because it can switch opt_type, and InitReLoadGameDataDic then picks
    /// asset names for that edition. Each table loads on its own: one failure makes the result
    /// false while the others still load. ConvertPlayerSaveData runs only when the edition changed.
    /// </summary>
    private bool LoadAllXmlData(AssetBundle ab)
    {
        bool rt = true;

        try
        {
            OperatePlatformType opType = Global.Instance.opt_type;

            TextAsset globalVarxmlObj = (TextAsset)ab.Load("GlobalVar", typeof(TextAsset));

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, parsing does not fetch any external resource the XML refers
            // to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(globalVarxmlObj.text);
            _LoadGlobalInits(xmlDoc);

            InitReLoadGameDataDic();

            foreach (var item in _reLoadGameDataDic)
            {
                if (!LoadFishXML(ab, item))
                {
                    rt = false;
                }
            }

            // Unloads the bundle and its loaded assets; every table has been parsed into plain
            // objects by this point.
            ab.Unload(true);

            if (Global.Instance.opt_type != opType)
            {
                ConvertPlayerSaveData();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("LoadAllXmlData, exception:" + ex);
            return false;
        }

        return rt;
    }

    void ConvertPlayerSaveData()
    {
    }

    /// <summary>
    /// A missing asset yields a null TextAsset, and the resulting exception is caught, logged with
    /// the key and reported as false.
    /// </summary>
    private bool LoadFishXML(AssetBundle ab, KeyValuePair<string, OnLoadXml> item)
    {
        try
        {
            TextAsset xmlObj = (TextAsset)ab.Load(item.Key, typeof(TextAsset));

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlObj.text);

            item.Value(xmlDoc);
        }

        catch (System.Exception ex)
        {
            Debug.LogError("LoadFishXML, item.Key: " + item.Key + " exception:" + ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Maps bundle asset names to parsers; the edition-specific names feed the same parsers as the
    /// default names. Tables not listed, such as fee_point and TheNationalRankList, keep their
    /// Resources copy after a reload.
    /// </summary>
    private void InitReLoadGameDataDic()
    {
        _reLoadGameDataDic.Clear();

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            _reLoadGameDataDic.Add("Submarine_CustomEdition_SubExt", new OnLoadXml(_LoadSubmarine_CustomEdition_SubExt));
            _reLoadGameDataDic.Add("Fish_CustomEdition_Sub", new OnLoadXml(_LoadFishPropDataXml));
            _reLoadGameDataDic.Add("weapon_CustomEdition_Sub", new OnLoadXml(_LoadWeaponDataXml));
            _reLoadGameDataDic.Add("Submarine_CustomEdition_Sub", new OnLoadXml(_LoadSubmarine));
            _reLoadGameDataDic.Add("GetRatio_CustomEdition_Sub", new OnLoadXml(_LoadGetRadioData));
            _reLoadGameDataDic.Add("BulletAttrib_CustomEdition_Sub", new OnLoadXml(_LoadingBulletAttribData));
            _reLoadGameDataDic.Add("levelupexp_CustomEdition_Sub", new OnLoadXml(_LoadLevelupExpData));
            _reLoadGameDataDic.Add("Rules_CustomEdition_Sub", new OnLoadXml(_LoadRulesDataInits));
        }
        else
        {
            _reLoadGameDataDic.Add("Submarine_SubExt", new OnLoadXml(_LoadSubmarine_CustomEdition_SubExt));
            _reLoadGameDataDic.Add("Fish", new OnLoadXml(_LoadFishPropDataXml));
            _reLoadGameDataDic.Add("weapon", new OnLoadXml(_LoadWeaponDataXml));
            _reLoadGameDataDic.Add("Submarine", new OnLoadXml(_LoadSubmarine));
            _reLoadGameDataDic.Add("GetRatio", new OnLoadXml(_LoadGetRadioData));
            _reLoadGameDataDic.Add("BulletAttrib", new OnLoadXml(_LoadingBulletAttribData));
            _reLoadGameDataDic.Add("levelupexp", new OnLoadXml(_LoadLevelupExpData));
            _reLoadGameDataDic.Add("Rules", new OnLoadXml(_LoadRulesDataInits));
        }
        _reLoadGameDataDic.Add("VipLevel", new OnLoadXml(_LoadVipLevelData));
        _reLoadGameDataDic.Add("DiscountCard", new OnLoadXml(_LoadDiscountCardDicDataInits));
        _reLoadGameDataDic.Add("StringFormats", new OnLoadXml(_LoadingStringFormats));
        _reLoadGameDataDic.Add("ExperienceNewWeapon", new OnLoadXml(_LoadingExperienceNewWeaponData));
        _reLoadGameDataDic.Add("DanMuWeapon", new OnLoadXml(_LoadDanMuWeaponDataInits));
        _reLoadGameDataDic.Add("WeaponExt", new OnLoadXml(_LoadWeaponPropExtData));
        _reLoadGameDataDic.Add("Active", new OnLoadXml(_LoadActiveData));
        _reLoadGameDataDic.Add("FishBook", new OnLoadXml(_LoadFishBook));
        _reLoadGameDataDic.Add("Energy", new OnLoadXml(_LoadEnergyXMl));
        _reLoadGameDataDic.Add("ratioexp", new OnLoadXml(_LoadRatioExpData));
        _reLoadGameDataDic.Add("RankList", new OnLoadXml(_LoadRankListData));
        _reLoadGameDataDic.Add("Wareres", new OnLoadXml(_LoadSaleData));
        _reLoadGameDataDic.Add("GoldStack", new OnLoadXml(_LoadGoldStack));
        _reLoadGameDataDic.Add("Skill", new OnLoadXml(_LoadingSkillData));
        _reLoadGameDataDic.Add("LoadingTip", new OnLoadXml(_LoadLoadingTip));
        _reLoadGameDataDic.Add("Area", new OnLoadXml(_LoadAreaDataInits));
        _reLoadGameDataDic.Add("BottleAttribute", new OnLoadXml(_LoadBottleAttribute));
        _reLoadGameDataDic.Add("LoginReward", new OnLoadXml(_LoadLoginReward));
        _reLoadGameDataDic.Add("PlayerAddress", new OnLoadXml(_LoadPlayerAddress));
        _reLoadGameDataDic.Add("PlayerNickname", new OnLoadXml(_LoadPlayerNickname));
        _reLoadGameDataDic.Add("HaiDaoChuan", new OnLoadXml(_LoadHaiDaoChuanData));
        _reLoadGameDataDic.Add("Barrage", new OnLoadXml(_LoadBarrageTextDataInits));
        _reLoadGameDataDic.Add("ShareReward", new OnLoadXml(_LoadShareReward));
    }

    /// <summary>
    /// Signature shared by every _LoadX parser so they can be stored in _reLoadGameDataDic and
    /// called by name.
    /// </summary>
    public delegate void OnLoadXml(XmlDocument xmlObj);

    /// <summary>
    /// Reloads GlobalVar and every listed table from loose local XML files through LoadWWWXml, then
    /// marks the reload done.
    /// </summary>
    private void ReLoadGameDataFunc(bool xmlLoaded)
    {
        LoadWWWXml("GlobalVar", new OnLoadXml(_LoadGlobalInits));
        InitReLoadGameDataDic();

        foreach (var item in _reLoadGameDataDic)
        {
            LoadWWWXml(item.Key, item.Value);
        }

        _xmlReloaded = true;
    }

    /// <summary>
    /// Blocks the calling thread until the local WWW request completes. A request error is only
    /// logged, while an XML or parser failure is rethrown with the file path in the message.
    /// </summary>
    private void LoadWWWXml(string configName, OnLoadXml onXmlLoadFunc)
    {
        WWW www = null;
        string localPath = null;

        localPath = "file://c:\\fish\\" + configName + ".xml";

        www = new WWW(localPath);

        while (true)
        {
            if (www.isDone)
            {
                break;
            }
        }

        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                String xmlStr = System.Text.Encoding.UTF8.GetString(www.bytes);
                xmlDoc.LoadXml(xmlStr);
            }
            catch (Exception ex)
            {
                throw new Exception("Reload " + localPath + " failed. " + ex.Message);
            }

            try
            {
                onXmlLoadFunc(xmlDoc);
            }
            catch (Exception ex)
            {
                throw new Exception("Reload xml" + localPath + " failed. " + ex.Message);
            }

            Debug.Log("Reload " + localPath + " succeed.");
        }
    }

    public void LoadBarrageTextDataInits()
    {
        XmlDocument xmlDoc = ReadXml("Barrage");
        _LoadBarrageTextDataInits(xmlDoc);
    }

    /// <summary>
    /// Keyed by the integer number attribute; a repeated number throws on Add.
    /// </summary>
    public void _LoadBarrageTextDataInits(XmlDocument xmlDoc)
    {
        _barrageContentDic.Clear();

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Barrage").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            int number = int.Parse(element.GetAttribute("number"));
            string textStr = element.GetAttribute("value");

            _barrageContentDic.Add(number, textStr);
        }
    }

    public void LoadLoginReward()
    {
        XmlDocument xmlDoc = ReadXml("LoginReward");
        _LoadLoginReward(xmlDoc);
    }

    /// <summary>
    /// Keyed by the number attribute kept as a string.
    /// </summary>
    private void _LoadLoginReward(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("LoginReward").ChildNodes;
        _rewardDict.Clear();
        foreach (XmlElement element in nodeList)
        {
            LoginRewardData data = new LoginRewardData();

            data.key = element.GetAttribute("number");
            data._value = element.GetAttribute("value");
            data._picture = element.GetAttribute("picture");
            data._rewardStr = element.GetAttribute("reward");

            _rewardDict.Add(data.key, data);
        }
    }

    public void LoadDanMuWeaponDataInits()
    {
        XmlDocument xmlDoc = ReadXml("DanMuWeapon");
        _LoadDanMuWeaponDataInits(xmlDoc);
    }

    public void _LoadDanMuWeaponDataInits(XmlDocument xmlDoc)
    {
        _danMuWeaponValueList.Clear();

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("DanMuWeapon").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            // Each row must carry an integer number attribute, or int.Parse throws; only value is
            // kept, in file order.
            int number = int.Parse(element.GetAttribute("number"));
            string valueStr = element.GetAttribute("value");

            _danMuWeaponValueList.Add(valueStr);
        }
    }

    /// <summary>
    /// Returns one character per call from a randomly chosen string. Example: for "abc" the calls
    /// return "a", "b" and "c", and the fourth call picks a new string and returns its first
    /// character. Random.Range's int upper bound is exclusive, so every list index can be picked.
    /// </summary>
    public string GetDanMuValue()
    {
        string danMuStr = string.Empty;
        if (_danMuTempStr == string.Empty)
        {
            int i = UnityEngine.Random.Range(0, _danMuWeaponValueList.Count);
            _danMuTempStr = _danMuWeaponValueList[i];
        }
        char[] arr = _danMuTempStr.ToCharArray();

        if (_index < arr.Length)
        {
            danMuStr = arr[_index].ToString();
            _index += 1;
        }
        else
        {
            _index = 0;
            _danMuTempStr = string.Empty;
            danMuStr = GetDanMuValue();
        }
        return danMuStr;
    }

    public void LoadDiscountCardDicDataInits()
    {
        XmlDocument xmlDoc = ReadXml("DiscountCard");
        _LoadDiscountCardDicDataInits(xmlDoc);
    }

    /// <summary>
    /// Discount name to float multiplier.
    /// </summary>
    public void _LoadDiscountCardDicDataInits(XmlDocument xmlDoc)
    {
        _giftDiscountDict.Clear();

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("DiscountCard").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            string name = element.GetAttribute("name");
            float value = float.Parse(element.GetAttribute("value"));

            _giftDiscountDict.Add(name, value);
        }

    }

    public void LoadEnergyXML()
    {
        Debug.Log("_LoadEnergyXMl begin.");

        XmlDocument xmlDoc = ReadXml("Energy");
        _LoadEnergyXMl(xmlDoc);
    }

    /// <summary>
    /// Each child of Energy is one configuration keyed by its value attribute. Its Task, Award and
    /// Other sections fill tasks, awards and vipconfigs, and sections with other names are ignored.
    /// </summary>
    private void _LoadEnergyXMl(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("Energy");
        _energyDict.Clear();
        foreach (XmlElement element in node.ChildNodes)
        {
            EnergyData energy = new EnergyData();

            string _typeNameKey = element.GetAttribute("value");

            foreach (XmlElement ele in element.ChildNodes)
            {
                if (ele.Name == "Task")
                {
                    foreach (XmlElement subele in ele)
                    {
                        EnergyTaskData taskData = new EnergyTaskData();
                        taskData._limitLevel = int.Parse(subele.GetAttribute("limitlevel"));
                        taskData.target = int.Parse(subele.GetAttribute("need"));
                        taskData._backEatRatio = float.Parse(subele.GetAttribute("backeatratio"));
                        taskData._fireTimes = float.Parse(subele.GetAttribute("firetimes"));
                        taskData._awardLimit = int.Parse(subele.GetAttribute("awardlimit"));
                        taskData._useRatio = int.Parse(subele.GetAttribute("useratio"));
                        energy.tasks.Add(taskData);
                    }
                }
                if (ele.Name == "Award")
                {
                    foreach (XmlElement subele in ele)
                    {
                        EnergyAwardData awardData = new EnergyAwardData();
                        // type is read as an integer and cast straight to TypeKaPai, so numbers
                        // outside the enum are stored without error.
                        awardData.type = (TypeKaPai)(int.Parse(subele.GetAttribute("type")));
                        awardData._probability = float.Parse(subele.GetAttribute("probability"));
                        awardData.awardScore = float.Parse(subele.GetAttribute("multiple"));

                        energy.awards.Add(awardData);
                    }
                }

                if (ele.Name == "Other")
                {
                    foreach (XmlElement subele in ele)
                    {
                        string key = subele.GetAttribute("key");
                        int value = int.Parse(subele.GetAttribute("value"));

                        energy.vipconfigs.Add(key, value);
                    }
                }

            }
            _energyDict.Add(_typeNameKey, energy);
        }
        Debug.Log("_LoadEnergyXMl Finished.");
    }

    /// <summary>
    /// Reads the configuration named by Global.Instance._energyTypeName and returns the first task
    /// whose limitlevel is at least level, so tasks must be listed by ascending limitlevel. Example
    /// with limits 10, 20, 30: level 15 gives the second task, and level 35 falls back to the
    /// first.
    /// </summary>
    public EnergyTaskData GetEnergyTaskData(int level)
    {
        List<EnergyTaskData> energyTaskDataList = _energyDict[Global.Instance._energyTypeName].tasks;
        if (energyTaskDataList.Count == 0)
        {
            Debug.LogError("EnergyTaskDataList 'count is zero!");
            return null;
        }

        foreach (EnergyTaskData data in energyTaskDataList)
        {
            if (level <= data._limitLevel)
                return data;
        }

        return energyTaskDataList[0];
    }

    /// <summary>
    /// Returns the live list of the current energy configuration; an unknown _energyTypeName throws
    /// KeyNotFoundException, as in the other accessors below.
    /// </summary>
    public List<EnergyAwardData> monsterCardTypeDic
    {
        get
        {
            return _energyDict[Global.Instance._energyTypeName].awards;
        }
    }

    public List<EnergyTaskData> energyTaskDataList
    {
        get
        {
            return _energyDict[Global.Instance._energyTypeName].tasks;
        }
    }

    public Dictionary<string, int> strIntOptionDic
    {
        get
        {
            return _energyDict[Global.Instance._energyTypeName].vipconfigs;
        }
    }

    /// <summary>
    /// Scales the roll by 0.0001 and picks the award whose cumulative band holds it. Example with
    /// probabilities 0.2, 0.5, 0.3: the bands are (0, 0.2), (0.2, 0.7) and (0.7, 1.0), so a roll of
    /// 2500 becomes 0.25 and picks the second award. Bounds are exclusive, so a value landing
    /// exactly on 0 or a boundary falls back to the first award.
    /// </summary>
    public EnergyAwardData GetEnergyAwardData(float probability)
    {
        probability *= 0.0001f;
        List<EnergyAwardData> data = _energyDict[Global.Instance._energyTypeName].awards;
        for (int i = 0; i < data.Count; i++)
        {
            float rat = 0;
            for (int j = 0; j < i; j++)
            {
                rat += data[j]._probability;
            }

            if (probability > rat && probability < (rat + data[i]._probability))
            {
                return data[i];
            }
        }

        return data[0];
    }

    /// <summary>
    /// Returns 0 for keys missing from the current configuration's vipconfigs.
    /// </summary>
    public int GetEnergyValue(string key)
    {
        Dictionary<string, int> _strIntDict = _energyDict[Global.Instance._energyTypeName].vipconfigs;

        if (strIntOptionDic.ContainsKey(key))
        {
            return strIntOptionDic[key];
        }
        return 0;
    }

    public void LoadingExperienceNewWeaponData()
    {
        XmlDocument xmlDoc = ReadXml("ExperienceNewWeapon");
        _LoadingExperienceNewWeaponData(xmlDoc);
    }

    private void _LoadingExperienceNewWeaponData(XmlDocument xmlDoc)
    {
        _ExperienceNewWeaponDict.Clear();
        _ExperienceNewWeaponDict.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("ExperienceNewWeapon").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            string name = element.GetAttribute("name");
            string value = element.GetAttribute("value");

            _ExperienceNewWeaponDict.Add(name, value);
        }

        Debug.Log("_LoadingExperienceNewWeaponData finished.");

    }

    /// <summary>
    /// Logs and returns an empty string for an unknown name, so GetExperienceInt and
    /// GetExperienceFloat then throw FormatException.
    /// </summary>
    private string GetExperienceString(string name)
    {
        if (!_ExperienceNewWeaponDict.ContainsKey(name))
        {
            Debug.LogError("ExperienceNewWeaponDict have not this name:" + name);
            return string.Empty;
        }

        return _ExperienceNewWeaponDict[name];
    }

    public int GetExperienceInt(string tex)
    {
        int temp = int.Parse(GetExperienceString(tex));
        
        return temp;
    }
    public float GetExperienceFloat(string tex)
    {
        float temp = float.Parse(GetExperienceString(tex));

        return temp;
    }

    private void LoadGetRadioData()
    {
        XmlDocument xmlDoc = null;

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("GetRatio_CustomEdition_Sub");
        }
        else
        {
            xmlDoc = ReadXml("GetRatio");
        }

        _LoadGetRadioData(xmlDoc);
    }

    /// <summary>
    /// Each row needs a unique name; both edition variants must use the root element GetRatio.
    /// </summary>
    private void _LoadGetRadioData(XmlDocument xmlDoc)
    {
        _GetRadioDict.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("GetRatio").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            string name = element.GetAttribute("name");
            string value = element.GetAttribute("value");

            _GetRadioDict.Add(name, value);
        }

        Debug.Log("LoadGetRadioData finished.");
    }

    /// <summary>
    /// Reads the dictionary directly, so an unknown name throws KeyNotFoundException and a
    /// non-numeric value throws FormatException.
    /// </summary>
    public int GetRatioInt(string name)
    {
        int temp = 0;
        temp = int.Parse(_GetRadioDict[name]);

        return temp;
    }

    public float GetRatioFloat(string name)
    {
        float temp = 0;
        temp = float.Parse(_GetRadioDict[name]);

        return temp;
    }

    public void LoadGlobalInits()
    {
        XmlDocument xmlDoc = ReadXml("GlobalVar");

        _LoadGlobalInits(xmlDoc);
    }

    /// <summary>
    /// Every row's name and value go into _globalVarDict. The row named "scenes" also has its
    /// children parsed into _scenseDataDict, keyed by each child's name. The edition flag is set at
    /// the end from CEType.
    /// </summary>
    public void _LoadGlobalInits(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("GlobalVar").ChildNodes;
        _scenseDataDict.Clear();
        _globalVarDict.Clear();
        foreach (XmlElement element in nodeList)
        {
            string name = element.GetAttribute("name");
            string value = element.GetAttribute("value");

            if (name == "scenes")
            {
                XmlNodeList nodeSubList = element.ChildNodes;

                foreach (XmlElement scenseEle in nodeSubList)
                {
                    SelectScenseData scenseData = new SelectScenseData();
                    scenseData.ID = scenseEle.GetAttribute("name");
                    scenseData.Name = scenseEle.GetAttribute("scenesname");
                    scenseData._spriteName = scenseEle.GetAttribute("scenes_spritename");
                    scenseData._buttonName = scenseEle.GetAttribute("buttonname");
                    // islock is read as an integer; any non-zero value means locked.
                    scenseData._isLock = Convert.ToBoolean(int.Parse(scenseEle.GetAttribute("islock")));
                    scenseData.NeedPlayerLv = scenseEle.GetAttribute("lock_level");
                    scenseData._lock_spriteName = scenseEle.GetAttribute("lock_spritename");
                    scenseData._unlock_spriteName = scenseEle.GetAttribute("unlock_spritename");
                    _scenseDataDict.Add(scenseData.ID, scenseData);
                }

            }

            _globalVarDict.Add(name, value);
        }
        SetCustomEditionSub();

        Debug.Log("LoadGlobalInits finished.");
    }

    /// <summary>
    /// A missing name gives null, which int.Parse rejects with an exception; GetGlobalVarFloat
    /// behaves the same.
    /// </summary>
    public int GetGlobalVarInt(string name)
    {
        int temp = int.Parse(GetGlobalVarString(name));

        return temp;
    }

    public float GetGlobalVarFloat(string name)
    {
        float temp = float.Parse(GetGlobalVarString(name));
        return temp;
    }

    public string GetGlobalVarString(string name)
    {

        if (_globalVarDict.ContainsKey(name))
        {
            return _globalVarDict[name];
        }

        return null;
    }

    /// <summary>
    /// Scale = 1 + boat level / SubScoreScaleBase, capped at SubScoreScaleMax. Example: base 10 and
    /// level 5 give 1.5, and with a max of 1.3 the result is 1.3. The cast applies only to the boat
    /// level, so the division is done in floating point.
    /// </summary>
    public float GetSubmarineScoreScale()
    {
        float boatlevebase = DataManager.Instance.GetGlobalVarFloat("SubScoreScaleBase");
        float boatlevel = 1.0f + (int)SubmarineManager.Instance.GetCurSubmarineAttrib()._boatLevel / boatlevebase;
        float Max = DataManager.Instance.GetGlobalVarFloat("SubScoreScaleMax");
        if (boatlevel > Max)
        {
            boatlevel = Max;
        }
        return boatlevel;
    }

    /// <summary>
    /// Writes CEType into the GlobalVar.xml file under Application.dataPath; opt_type changes only
    /// after the next _LoadGlobalInits.
    /// </summary>
    public static void SetCustomEditionIsSub(bool isSub)
    {
        if (isSub)
		{
            SetGlobalVarString("CEType", "CustomEditionSub");
		}
        else
		{
            SetGlobalVarString("CEType", "None");
		}
    }

    /// <summary>
    /// Rewrites the GlobalVar.xml file under Application.dataPath, changing the value of the first
    /// element whose name matches. It returns without writing when the file is missing, and an
    /// unmatched name rewrites the file unchanged. The output is UTF-8 without a byte order mark
    /// and overwrites the old file.
    /// </summary>
    public static void SetGlobalVarString(string name, string value)
    {
        string fileName = Application.dataPath + "/Resources/Configs/GlobalVar.xml";

		if (!File.Exists(fileName))
		{
			return;
		}

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(fileName);

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("GlobalVar").ChildNodes;

        foreach (XmlElement element in nodeList)
        {
            string name1 = element.GetAttribute("name");
            string value1 = element.GetAttribute("value");

            if (name1 == name)
            {
                element.SetAttribute("value", value);

                break;
            }
        }

		System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName, false, new System.Text.UTF8Encoding(false));
		xmlDoc.Save (sw);
		sw.Close();
    }

    public string[] GetGlobalVarStringArr(string name)
    {
        // Splits on commas without trimming; a missing name makes Split throw on null.
        string[] temp = GetGlobalVarString(name).Split(',');
        return temp;
    }

    /// <summary>
    /// Any CEType other than the exact string CustomEditionSub selects OperatePlatformType.None.
    /// </summary>
    private void SetCustomEditionSub()
    {
        if (GetGlobalVarString("CEType") == "CustomEditionSub")
        {
            Global.Instance.opt_type = OperatePlatformType.CustomEditionSub;
        }
        else
        {
            Global.Instance.opt_type = OperatePlatformType.None;
        }
    }

    public HaiDaoChuanData GetHaiDaoChuan(int level)
    {

        if (_haiDaoChuanList.ContainsKey(level))
        {
            return _haiDaoChuanList[level];
        }

        Debug.LogError("Have not this level HaiDaoChuan,Please Check Your HaiDaoChuanXml! Level is:" + level);
        return null;
    }

    /// <summary>
    /// Achieve rows are keyed by exact score, so only scores that appear in the file are found;
    /// anything else logs and returns null.
    /// </summary>
    public HaiDaoChuanAchieveData GetHaiDaoChuanAchieve(int score)
    {
        if (_haiDaoChuanAchieveList.ContainsKey(score))
        {
            return _haiDaoChuanAchieveList[score];
        }

        Debug.LogError("Have not this level HaiDaoChuanAchieve,Please Check Your HaiDaoChuanXml! Level is:" + score);
        return null;
    }

    private void LoadHaiDaoChuanData()
    {
        XmlDocument xmlDoc = ReadXml("HaiDaoChuan");
        _LoadHaiDaoChuanData(xmlDoc);
    }

    /// <summary>
    /// Only child elements named Achieve, Level and Para are read; rows inside each section become
    /// score-keyed, level-keyed and name-keyed entries.
    /// </summary>
    private void _LoadHaiDaoChuanData(XmlDocument xmlDoc)
    {
        _haiDaoChuanList.Clear();
        _haiDaoChuanAchieveList.Clear();
        _haiDaoChuanParaDic.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("HaiDaoChuan").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            string serverType = element.GetAttribute("name");
            //Achieve
            if (serverType == "Achieve")
            {
                XmlNodeList subNodeList = element.ChildNodes;

                foreach (XmlElement subElement in subNodeList)
                {
                    int score = int.Parse(subElement.GetAttribute("score"));

                    HaiDaoChuanAchieveData haiDaoChuanAchieveData = new HaiDaoChuanAchieveData();
                    haiDaoChuanAchieveData._getGoldMin = int.Parse(subElement.GetAttribute("getgoldmin"));
                    haiDaoChuanAchieveData._getGoldMax = int.Parse(subElement.GetAttribute("getgoldmax"));
                    haiDaoChuanAchieveData._getDiamondMin = int.Parse(subElement.GetAttribute("getdiamondmin"));
                    haiDaoChuanAchieveData._getDiamondMax = int.Parse(subElement.GetAttribute("getdiamondmax"));
                    haiDaoChuanAchieveData._getWoodMin = int.Parse(subElement.GetAttribute("getwoodmin"));
                    haiDaoChuanAchieveData._getWoodMax = int.Parse(subElement.GetAttribute("getwoodmax"));
                    haiDaoChuanAchieveData._getFeMin = int.Parse(subElement.GetAttribute("getfemin"));
                    haiDaoChuanAchieveData._getFeMax = int.Parse(subElement.GetAttribute("getfemax"));

                    _haiDaoChuanAchieveList.Add(score, haiDaoChuanAchieveData);
                }
            }
            //Level
            if (serverType == "Level")
            {
                XmlNodeList subNodeList = element.ChildNodes;

                foreach (XmlElement subElement in subNodeList)
                {
                    int level = int.Parse(subElement.GetAttribute("level"));

                    HaiDaoChuanData haiDaoChuanData = new HaiDaoChuanData();
                    haiDaoChuanData.ExpProNeed = int.Parse(subElement.GetAttribute("levelupneedwood"));
                    haiDaoChuanData.GoldProNeed = int.Parse(subElement.GetAttribute("levelupneedfe"));
                    haiDaoChuanData._getScoreMax = int.Parse(subElement.GetAttribute("getscoremax"));
                    haiDaoChuanData.Gold = int.Parse(subElement.GetAttribute("investgold"));

                    _haiDaoChuanList.Add(level, haiDaoChuanData);
                }
            }

            //Para
            if (serverType == "Para")
            {
                XmlNodeList subNodeList = element.ChildNodes;

                foreach (XmlElement subElement in subNodeList)
                {
                    string name = subElement.GetAttribute("name");
                    string value = subElement.GetAttribute("value");
                    _haiDaoChuanParaDic.Add(name, value);
                }
            }
        }

        Debug.Log("LoadHaiDaoChuanData finished.");
    }

    /// <summary>
    /// Returns 0 with an error log for unknown names; a non-numeric value throws.
    /// </summary>
    public int GetHaiDaoChuanParaInt(string str)
    {
        if (_haiDaoChuanParaDic.ContainsKey(str))
        {
            return int.Parse(_haiDaoChuanParaDic[str]);
        }

        Debug.LogError("Have not this str para:" + str);
        return 0;
    }

    public void LoadRulesDataInits()
    {
        XmlDocument xmlDoc = null;

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("Rules_CustomEdition_Sub");
        }
        else
        {
            xmlDoc = ReadXml("Rules");
        }

        _LoadRulesDataInits(xmlDoc);
    }

    public void _LoadRulesDataInits(XmlDocument xmlDoc)
    {
        _rulesDataDict.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Rules").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            string name = element.GetAttribute("name");
            // The rule value is the element's text content, not an attribute.
            string value = element.InnerText;

            _rulesDataDict.Add(name, value);
        }
    }

    public string GetRulesDataValues(string name)
    {
        if (_rulesDataDict.ContainsKey(name))
        {
            return _rulesDataDict[name];
        }

        return null;
    }

    public void LoadAreaDataInits()
    {
        XmlDocument xmlDoc = ReadXml("Area");
        _LoadAreaDataInits(xmlDoc);
    }

    /// <summary>
    /// open is parsed with bool.Parse, which accepts only "true" or "false" in any letter case,
    /// unlike the integer flags used by other tables.
    /// </summary>
    public void _LoadAreaDataInits(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Area").ChildNodes;
        _areaDataList.Clear();

        foreach (XmlElement element in nodeList)
        {
            AreaData areaData = new AreaData();

            areaData.ID = int.Parse(element.GetAttribute("number"));
            areaData.Name = element.GetAttribute("name");
            areaData._value = element.GetAttribute("value");
            areaData._textureName = element.GetAttribute("texture_name");
            areaData._serverState = element.GetAttribute("serverstate");
            areaData._isOpen = bool.Parse(element.GetAttribute("open"));
            _areaDataList.Add(areaData.ID, areaData);
        }
    }

    /// <summary>
    /// Indexes the dictionary directly, so an unknown id throws KeyNotFoundException; GetAreaKey
    /// behaves the same.
    /// </summary>
    public AreaData GetAreaData(int id)
    {
        return _areaDataList[id];
    }

    public string GetAreaKey(int id)
    {
        return _areaDataList[id].Name;
    }

    /// <summary>
    /// Linear search by area Name; returns null when none matches.
    /// </summary>
    public string GetAreaValue(string areaKey)
    {
        string str = null;

        foreach (AreaData areaData in _areaDataList.Values)
        {
            if (areaData.Name == areaKey)
            {
                str = areaData._value;
                break;
            }
        }

        return str;
    }

    public void LoadingSkillData()
    {
        XmlDocument xmlDoc = ReadXml("Skill");
        _LoadingSkillData(xmlDoc);
    }

    /// <summary>
    /// Both skill objects are created fresh on every load. Each child of a section overwrites the
    /// same fields, so the last child wins, and a missing section leaves default values.
    /// </summary>
    private void _LoadingSkillData(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Skill").ChildNodes;
        _fireSpeedData = new FireSpeedData();
        _chongFengExData = new ChongFengExData();

        foreach (XmlElement element in nodeList)
        {
            if (element.Name == "FireSpeed")
            {
                foreach (XmlElement ele in element)
                {
                    _fireSpeedData._multipleRatio = float.Parse(ele.GetAttribute("multipleratio"));
                    _fireSpeedData._spendOnce = int.Parse(ele.GetAttribute("spendonce"));
                    _fireSpeedData._spendOnceTimes = int.Parse(ele.GetAttribute("spendoncetimes"));
                    _fireSpeedData._spendMany = int.Parse(ele.GetAttribute("spendmany"));
                    _fireSpeedData._spendManyTimes = int.Parse(ele.GetAttribute("spendmanytimes"));
                    _fireSpeedData._fireAllTime = int.Parse(ele.GetAttribute("firealltime"));
                    _fireSpeedData.m_UnlockLevel = int.Parse(ele.GetAttribute("unlocklevel"));
                    _fireSpeedData._initialCount = int.Parse(ele.GetAttribute("initialcount"));
                }
            }

            if (element.Name == "ChongFengEx")
            {
                foreach (XmlElement ele in element)
                {
                    _chongFengExData._spendOnce = int.Parse(ele.GetAttribute("spendonce"));
                    _chongFengExData._spendOnceTimes = int.Parse(ele.GetAttribute("spendoncetimes"));
                    _chongFengExData._spendMany = int.Parse(ele.GetAttribute("spendmany"));
                    _chongFengExData._spendManyTimes = int.Parse(ele.GetAttribute("spendmanytimes"));
                    _chongFengExData._getGoldMax = int.Parse(ele.GetAttribute("getgoldmax"));
                    _chongFengExData._getGoldMaxRange = int.Parse(ele.GetAttribute("getgoldmaxrange"));
                    _chongFengExData._fistUseRatio = int.Parse(ele.GetAttribute("firstuseratio"));
                    _chongFengExData._normalUseRatio = int.Parse(ele.GetAttribute("normaluseratio"));
                    _chongFengExData.m_UnlockLevel = int.Parse(ele.GetAttribute("unlocklevel"));
                    _chongFengExData._backEatRatio = float.Parse(ele.GetAttribute("backeatratio"));
                    _chongFengExData._initialCount = int.Parse(ele.GetAttribute("initialcount"));
                    _chongFengExData._runAllTime = int.Parse(ele.GetAttribute("runalltime"));
                }
            }
        }

        Debug.Log("_LoadingFireSpeedData finished.");
    }

    public FireSpeedData GetFireSpeedSkill()
    {
        return _fireSpeedData;
    }

    public ChongFengExData GetChongFengExSkill()
    {
        return _chongFengExData;
    }

    public void LoadingStringFormats()
    {
        XmlDocument xmlDoc = ReadXml("StringFormats");
        _LoadingStringFormats(xmlDoc);
    }

    private void _LoadingStringFormats(XmlDocument xmlDoc)
    {
        Debug.Log("LoadingStringFormats begin.");

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("StringFormats").ChildNodes;
        _stringFormatsDict.Clear();

        foreach (XmlElement element in nodeList)
        {
            string elementName = element.GetAttribute("name");
            string formatt = element.GetAttribute("format");
            _stringFormatsDict.Add(elementName, formatt);
        }

        Debug.Log("LoadingStringFormats finish.");
    }

    /// <summary>
    /// Logs and returns an empty string for an unknown format name.
    /// </summary>
    public string GetStringFormat(string name)
    {
        if (_stringFormatsDict.ContainsKey(name))
        {
            return _stringFormatsDict[name];
        }
        else
        {
            Debug.LogError("Can not find element " + name + " in StringFormats.");
            return string.Empty;
        }
    }

    public void LoadVipLevelData()
    {
        XmlDocument xmlDoc = null;

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("VipLevel");
        }
        else
        {
            xmlDoc = ReadXml("VipLevel");
        }

        _LoadVipLevelData(xmlDoc);
    }

    /// <summary>
    /// Children of the Vip element become level data keyed by level. Every other child element
    /// becomes an effect table named after the element, mapping level to value. A repeated Vip
    /// level is logged and then throws on Add.
    /// </summary>
    public void _LoadVipLevelData(XmlDocument xmlDoc)
    {
        _vipLevelDataDict.Clear();
        _vipEffectsMap.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("VipLevel").ChildNodes;

        foreach (XmlElement element in nodeList)
        {
            string str = element.Name;
            if (str == "Vip")
            {
                foreach (XmlElement ele in element)
                {
                    VipLevelData vipLevelData = new VipLevelData();
                    int level = int.Parse(ele.GetAttribute("level"));
                    vipLevelData.rechargeNumber = int.Parse(ele.GetAttribute("money"));
                    vipLevelData.presentGolds = int.Parse(ele.GetAttribute("golds"));
                    vipLevelData.presentDiamond = int.Parse(ele.GetAttribute("diamond"));
                    vipLevelData.vipGift = ele.GetAttribute("unlock");

                    if (_vipLevelDataDict.ContainsKey(level))
                    {
                        Debug.LogError("contrain1" + level);
                    }
                    _vipLevelDataDict.Add(level, vipLevelData);
                }
            }
            else
            {
                Dictionary<int, float> _vipEffectDic = new Dictionary<int, float>();
                foreach (XmlElement ele in element)
                {
                    int level = int.Parse(ele.GetAttribute("level"));
                    float value = float.Parse(ele.GetAttribute("value"));

                    _vipEffectDic.Add(level, value);
                }
                _vipEffectsMap.Add(str, _vipEffectDic);
            }
        }
    }

    /// <summary>
    /// For a known effect, a level missing from its table throws KeyNotFoundException; an unknown
    /// effect returns 1.
    /// </summary>
    public float GetVipLevelDictFloat(string effectsName, int level)
    {
        
        if (_vipEffectsMap.ContainsKey(effectsName))
        {
          
            return _vipEffectsMap[effectsName][level];
        }
        return 1;
    }

    /// <summary>
    /// Uses the VIP level reached by the player's recharge total, returning 1 when the effect or
    /// that level is missing.
    /// </summary>
    public float GetVipLevelDictFloat(string key)
    {
        int level = GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond);
        if (_vipEffectsMap.ContainsKey(key))
        {
            if (!_vipEffectsMap[key].ContainsKey(level))
            {
                Debug.LogError("等级找不到:" + level);
            }
            else
                return _vipEffectsMap[key][level];

            return 1;
        }
        return 1;
    }

    public Dictionary<int, VipLevelData> vipLevelDataDict 
    { 
        get 
        { 
            return _vipLevelDataDict; 
        } 
    }

    /// <summary>
    /// Count - 1 equals the top level only when levels run from 0 without gaps. Example: levels 0
    /// to 10 give 11 entries and a max of 10.
    /// </summary>
    public int maxVipLevel
    {
        get
        {
            return _vipLevelDataDict.Count - 1;
        }
    }

    /// <summary>
    /// Falls back to level 0, which throws when level 0 is missing too.
    /// </summary>
    public VipLevelData GetVipLevelData(int level)
    {
        if (_vipLevelDataDict.ContainsKey(level))
            return _vipLevelDataDict[level];

        Debug.LogError("No such Vip level :" + level);
        return _vipLevelDataDict[0];
    }

    /// <summary>
    /// Returns the key of the last entry, in the dictionary's enumeration order, whose recharge
    /// threshold totalMoney reaches. Example with thresholds 0, 6, 30, 100 for levels 0 to 3: a
    /// total of 50 gives level 2. Returns 0 when no threshold is reached.
    /// </summary>
    public int GetVipLevel(int totalMoney)
    {
        int level = 0;
        foreach (KeyValuePair<int, VipLevelData> data in _vipLevelDataDict)
        {
            if (totalMoney >= data.Value.rechargeNumber)
            {
                level = data.Key;
            }
        }
        return level;
    }

    public void LoadBottleAttribute()
    {
        Debug.Log("LoadBottleAttribute begin.");

        XmlDocument xmlDoc = ReadXml("BottleAttribute");
        _LoadBottleAttribute(xmlDoc);
    }

    /// <summary>
    /// The control values come from attributes on the BottleAttribute root, and a missing attribute
    /// throws when .Value is read. Child rows are numbered by position from 0.
    /// </summary>
    private void _LoadBottleAttribute(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("BottleAttribute");
        _bottleAttribDataList.Clear();

        int i = 0;
        BottleControlData tempBottleControlData = new BottleControlData();
        tempBottleControlData.waitShowLow = int.Parse(node.Attributes["minwaittime"].Value);
        tempBottleControlData.waitShowHigh = int.Parse(node.Attributes["maxwaittime"].Value);
        tempBottleControlData._minExtGold = int.Parse(node.Attributes["minextgold"].Value);
        tempBottleControlData._maxExtGold = int.Parse(node.Attributes["maxextgold"].Value);
        tempBottleControlData._minExtDiamond = int.Parse(node.Attributes["minextdiamond"].Value);
        tempBottleControlData._maxExtDiamond = int.Parse(node.Attributes["maxextdiamond"].Value);
        tempBottleControlData._minLeaveDiamnondRatio = float.Parse(node.Attributes["minleavediamnondratio"].Value);
        tempBottleControlData._maxLeaveDiamonderRatio = float.Parse(node.Attributes["maxleavediamonderatio"].Value);
        tempBottleControlData._healthValue = int.Parse(node.Attributes["hppoint"].Value);
        tempBottleControlData._eatHurtPoint = float.Parse(node.Attributes["eathurtpoint"].Value);
        tempBottleControlData._sendHurtPoint = float.Parse(node.Attributes["sendhurtpoint"].Value);
        tempBottleControlData._moneyToGold = int.Parse(node.Attributes["moneytogold"].Value);

        _bottleControl = tempBottleControlData;

        foreach (XmlElement element in node.ChildNodes)
        {
            BottleAttribData bottleAttribData = new BottleAttribData();

            bottleAttribData._number = i++;
            bottleAttribData._recharge = int.Parse(element.GetAttribute("rechargeValue"));
            bottleAttribData._probability = float.Parse(element.GetAttribute("probability"));
            bottleAttribData._cd = int.Parse(element.GetAttribute("cd"));
            bottleAttribData.sendDropLuckyValue = int.Parse(element.GetAttribute("luckyValue"));

            _bottleAttribDataList.Add(bottleAttribData);
        }

        Debug.Log("LoadBottleAttribute Finished.");
    }

    public BottleControlData bottleControl
    {
        get
        {
            return _bottleControl;
        }
    }

    /// <summary>
    /// Assumes rows are ordered by ascending recharge threshold: it returns the last row whose
    /// threshold is at most the given value and stops at the first threshold above it. Example with
    /// thresholds 0, 100, 500: 250 gives the 100 row, and a value below every threshold gives the
    /// first row. An empty list throws.
    /// </summary>
    public BottleAttribData GetBottleAttbByRecharge(int resharge)
    {
        BottleAttribData attrib = _bottleAttribDataList[0];
        foreach (BottleAttribData atrr in _bottleAttribDataList)
        {
            if (resharge >= atrr._recharge)
            {
                attrib = atrr;
            }

            if (resharge < atrr._recharge && attrib != null)
            {
                break;
            }
        }
        return attrib;
    }

    /// <summary>
    /// Clamps indexes past the end to the last row; a negative index throws.
    /// </summary>
    public BottleAttribData GetBottleAttribute(int index)
    {
        BottleAttribData temp;
        if (index < _bottleAttribDataList.Count)
        {
            temp = _bottleAttribDataList[index];
        }
        else
        {
            temp = _bottleAttribDataList[_bottleAttribDataList.Count - 1];
        }
        return temp;
    }

    public void LoadingBulletAttribData()
    {
        XmlDocument xmlDoc = ReadXml("BulletAttrib");
        _LoadingBulletAttribData(xmlDoc);
    }

    /// <summary>
    /// Keyed by BulletType; a repeated bullettype throws on Add.
    /// </summary>
    private void _LoadingBulletAttribData(XmlDocument xmlDoc)
    {
        _bulletAttribs.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("BulletAttrib").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            BulletAttrib tempAttrib = new BulletAttrib();

            tempAttrib.type = (BulletType)Enum.Parse(typeof(BulletType), element.GetAttribute("bullettype"));
            tempAttrib._bulletRadius = float.Parse(element.GetAttribute("bulletradius"));
            tempAttrib._fishNetRadius = float.Parse(element.GetAttribute("fishnetradius"));
            tempAttrib._echoCount = int.Parse(element.GetAttribute("echocount"));
            tempAttrib.speed = float.Parse(element.GetAttribute("speed"));
            tempAttrib._hitMax = int.Parse(element.GetAttribute("hitmax_count"));
            tempAttrib._throughCount = int.Parse(element.GetAttribute("through_count"));

            _bulletAttribs.Add(tempAttrib.type, tempAttrib);
        }

        Debug.Log("BulletAttrib Loading finished.");
    }

    public BulletAttrib GetBulletAttrib(BulletType type)
    {
        return _bulletAttribs[type];
    }

    /// <summary>
    /// Copies the loaded attributes onto the Bullet component of every bullet BulletManager tracks,
    /// mapping bulletradius to Speed, fishnetradius to Speed2, echocount to MaxBounceCount, speed
    /// to VelocityScale, hitmax_count to MaxBlinflood and through_count to MaxPenetrations.
    /// </summary>
    public void RefreshBulletProp()
    {
        List<BulletData> bulletList = BulletManager.Instance._bulletList;
        int bulletListCount = bulletList.Count;
        for (int i = 0; i < bulletListCount; i++)
        {
            BulletData bd = bulletList[i];
            BulletAttrib attrib = DataManager.Instance.GetBulletAttrib(bd._type);
            Bullet bulletObj = bd._bulletObj.GetComponent<Bullet>();
            bulletObj.Speed = attrib._bulletRadius;
            bulletObj.Speed2 = attrib._fishNetRadius;
            bulletObj.MaxBounceCount = attrib._echoCount;
            bulletObj.VelocityScale = attrib.speed;
            bulletObj.MaxBlinflood = attrib._hitMax;
            bulletObj.MaxPenetrations = attrib._throughCount;
        }
    }

    /// <summary>
    /// Overwrites BulletAttrib.xml under Application.dataPath with one row for each tracked bullet,
    /// holding its component's current values.
    /// </summary>
    public void ExportBulletAttribData()
    {
        Debug.Log("ExportBulletAttribData starting...");

        string fileName = Application.dataPath + "/Resources/Configs/BulletAttrib.xml";
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement root = xmlDoc.CreateElement("BulletAttrib");

        List<BulletData> bulletList = BulletManager.Instance._bulletList;
        foreach (BulletData bd in bulletList)
        {
            XmlElement newNode = xmlDoc.CreateElement("bullet");
            newNode.SetAttribute("bullettype", bd._type.ToString());

            Bullet bulletObj = bd._bulletObj.GetComponent<Bullet>();
            newNode.SetAttribute("bullet_radius", bulletObj.Speed.ToString());
            newNode.SetAttribute("fishnet_radius", bulletObj.Speed2.ToString());
            newNode.SetAttribute("echo_count", bulletObj.MaxBounceCount.ToString());
            newNode.SetAttribute("speed", bulletObj.VelocityScale.ToString());
            newNode.SetAttribute("hitmax_count", bulletObj.MaxBlinflood.ToString());
            newNode.SetAttribute("through_count", bulletObj.MaxPenetrations.ToString());

            root.AppendChild(newNode);
        }

        xmlDoc.AppendChild(root);
        xmlDoc.Save(fileName);

        Debug.Log("ExportBulletAttrib finished.");
    }

    public void LoadFeePoint()
    {
        Debug.Log("LoadFeePoint begin.");

        XmlDocument xmlDoc = ReadXml("fee_point");
        _LoadFeePoint(xmlDoc);
    }

    /// <summary>
    /// Root element is payfor; each row maps an id to a point string.
    /// </summary>
    private void _LoadFeePoint(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("payfor");
        _feePointDict.Clear();

        foreach (XmlElement element in node.ChildNodes)
        {
            string id = element.GetAttribute("id");
            string point = element.GetAttribute("point");

            _feePointDict.Add(id, point);
        }

        Debug.Log("LoadFeePoint finished.");
    }

    /// <summary>
    /// Product ids longer than one character that start with W, R, U, Z or e are looked up by that
    /// first letter alone. Example: "W12" looks up "W". Other ids must match exactly; a miss logs
    /// and returns an empty string.
    /// </summary>
    public string GetFeePoint(string productID)
    {
        if (productID.Length > 1)
        {
            if (productID[0] == 'W' || productID[0] == 'R' || productID[0] == 'U' || productID[0] == 'Z' || productID[0] == 'e')
            {
                string str = productID.Substring(0, 1);
                return GetFeePoint(str);
            }
        }

        if (_feePointDict.ContainsKey(productID))
        {
            return _feePointDict[productID];
        }
        Debug.LogError("GetFeePoint:product id of " + productID + " is not exist");
        return string.Empty;
    }

    public void LoadFishBook()
    {
        XmlDocument xmlDoc = ReadXml("FishBook");
        _LoadFishBook(xmlDoc);
    }

    /// <summary>
    /// Each fish row keeps its star rows in file order, with the needed catch count and diamond
    /// reward per star level.
    /// </summary>
    public void _LoadFishBook(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("FishBook").ChildNodes;
        _fishBookDataDict.Clear();

        foreach (XmlElement element in nodeList)
        {
            FishBookData fishBookData = new FishBookData();

            fishBookData.ID = element.GetAttribute("name");
            fishBookData.Icon = element.GetAttribute("imgname");
            fishBookData.Desc = element.GetAttribute("describe");
            fishBookData.Name = element.GetAttribute("chinaname");

            foreach (XmlElement ele in element.ChildNodes)
            {
                FishBookStarData fishBookStarData = new FishBookStarData();
                fishBookStarData.star = int.Parse(ele.GetAttribute("startlevel"));
                fishBookStarData.count = int.Parse(ele.GetAttribute("needfishnum"));
                fishBookStarData.reward = int.Parse(ele.GetAttribute("diamondnum"));

                fishBookData.stars.Add(fishBookStarData);
            }

            _fishBookDataDict.Add(fishBookData.ID, fishBookData);
        }

        Debug.Log("ReadFishBook finished.");
    }

    public FishBookData GetFishBookData(string fishType)
    {
        if (!_fishBookDataDict.ContainsKey(fishType))
        {
            return null;
        }

        return _fishBookDataDict[fishType];
    }

    /// <summary>
    /// Returns an empty string, not null, for unknown types; GetFishNameByType does the same.
    /// </summary>
    public string GetFishPicByType(string fullType)
    {
        if (!_fishBookDataDict.ContainsKey(fullType))
        {
            return string.Empty;
        }
        return _fishBookDataDict[fullType].Icon;
    }

    public string GetFishNameByType(string fullType)
    {
        if (!_fishBookDataDict.ContainsKey(fullType))
        {
            return string.Empty;
        }
        return _fishBookDataDict[fullType].Name;
    }

    public void LoadGoldStack()
    {
        Debug.Log("LoadGoldStack begin.");

        XmlDocument xmlDoc = ReadXml("GoldStack");
        _LoadGoldStack(xmlDoc);
    }

    /// <summary>
    /// Reuses the existing GoldStackData object: only the time and the range dictionary are
    /// replaced.
    /// </summary>
    private void _LoadGoldStack(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("GoldStack");

        _goldStackData._time = float.Parse(node.Attributes["time"].Value);
        _goldStackData._goldStackNumDict.Clear();

        foreach (XmlElement element in node.ChildNodes)
        {
            int goldRange = int.Parse(element.GetAttribute("goldRange"));
            int goldNum = int.Parse(element.GetAttribute("goldNum"));

            _goldStackData._goldStackNumDict.Add(goldRange, goldNum);
        }

        Debug.Log("LoadGoldStack time:" + _goldStackData._time);
        Debug.Log("LoadGoldStack finished.");
    }

    public float GetGoldStacksFlashTime()
    {
        return _goldStackData._time;
    }

    /// <summary>
    /// Picks the smallest goldRange strictly above score. Example with ranges 100 giving 3 and 1000
    /// giving 6: score 50 gives 3, score 100 gives 6, and score 5000 is above every range and gives
    /// the default 5. A score of 0 gives 0.
    /// </summary>
    public int GetGoldNumByRange(float score)
    {
        if (score == 0)
            return 0;

        int minRange = 100000000;
        int goldValue = 5;

        foreach (KeyValuePair<int, int> data in _goldStackData._goldStackNumDict)
        {
            if (score < data.Key)
            {
                if (data.Key < minRange)
                {
                    minRange = data.Key;
                    goldValue = data.Value;
                }
            }
        }

        return goldValue;
    }

    public void LoadLoadingTip()
    {
        Debug.Log("LoadLoadingTip begin.");

        XmlDocument xmlDoc = ReadXml("LoadingTip");
        _LoadLoadingTip(xmlDoc);
    }

    /// <summary>
    /// Tips are each element's text content, kept in file order.
    /// </summary>
    private void _LoadLoadingTip(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("LoadingTip");

        _loadingTipList.Clear();

        foreach (XmlElement element in node.ChildNodes)
        {
            _loadingTipList.Add(element.InnerText);
        }

        Debug.Log("LoadLoadingTip Finished.");
    }

    /// <summary>
    /// Returns an empty string for an index outside the list.
    /// </summary>
    public string GetLoadinTip(int index)
    {
        if (index >= 0 && index < _loadingTipList.Count)
        {
            return _loadingTipList[index];
        }

        return string.Empty;
    }

    public int GetLoadingTipCount()
    {
        return _loadingTipList.Count;
    }

    private void LoadPlayerAddress()
    {
        Debug.Log("LoadPlayerAddress begin.");

        XmlDocument xmlDoc = ReadXml("PlayerAddress");
        _LoadPlayerAddress(xmlDoc);
    }

    private void LoadPlayerNickname()
    {
        Debug.Log("LoadPlayerNickname begin.");

        XmlDocument xmlDoc = ReadXml("PlayerNickname");
        _LoadPlayerNickname(xmlDoc);
    }

    /// <summary>
    /// On the two third-party platform types checked here, one extra province whose only city is
    /// the same label is added before the file rows; a file province with that same name would then
    /// throw on Add.
    /// </summary>
    private void _LoadPlayerAddress(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("Address");

        _playerAddressDict.Clear();

        if (Global.Instance.mPlatformType == ThirdPlatformType.Platform_HuaWei)
        {
            List<string> list = new List<string>();
            list.Add("华为手机");
            _playerAddressDict.Add("华为手机", list);
        }

		if (Global.Instance.mPlatformType == ThirdPlatformType.Platform_OPPO)
        {
            List<string> list = new List<string>();
            list.Add("OPPO手机");
            _playerAddressDict.Add("OPPO手机", list);
        }

        foreach (XmlElement element in node.ChildNodes)
        {
            string provinceName = element.GetAttribute("name");

            List<string> cityNameList = new List<string>();

            foreach (XmlElement ele in element.ChildNodes)
            {
                string cityName = ele.GetAttribute("name");
                cityNameList.Add(cityName);
            }

            _playerAddressDict.Add(provinceName, cityNameList);
        }

        Debug.Log("LoadPlayerAddress finished.");
    }

    /// <summary>
    /// Expects child sections Name1, Name2 and Name3 under NickName, stored under the lower-case
    /// keys name1, name2 and name3; a missing section leaves a null node and the foreach over it
    /// throws.
    /// </summary>
    private void _LoadPlayerNickname(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("NickName");

        _playerNicknameDict.Clear();

        XmlNode node1 = node.SelectSingleNode("Name1");
        List<string> temp1 = new List<string>(0);
        foreach (XmlElement element in node1)
        {
            temp1.Add(element.GetAttribute("value"));
        }
        _playerNicknameDict.Add("name1", temp1);

        XmlNode node2 = node.SelectSingleNode("Name2");
        List<string> temp2 = new List<string>(0);
        foreach (XmlElement element in node2)
        {
            temp2.Add(element.GetAttribute("value"));
        }
        _playerNicknameDict.Add("name2", temp2);

        XmlNode node3 = node.SelectSingleNode("Name3");
        List<string> temp3 = new List<string>(0);
        foreach (XmlElement element in node3)
        {
            temp3.Add(element.GetAttribute("value"));
        }
        _playerNicknameDict.Add("name3", temp3);

        Debug.Log("LoadPlayerNickname finished.");
    }

    /// <summary>
    /// Builds a new list on each call, so callers may change it freely.
    /// </summary>
    public List<string> GetProvinceList()
    {
        List<string> list = new List<string>();

        foreach (KeyValuePair<string, List<string>> data in _playerAddressDict)
        {
            list.Add(data.Key);
        }

        return list;
    }

    /// <summary>
    /// Unknown provinces log and get a new empty list; known ones return the stored list itself.
    /// </summary>
    public List<string> GetCityList(string province)
    {
        if (_playerAddressDict.ContainsKey(province))
        {
            return _playerAddressDict[province];
        }

        Debug.LogError("Can not find the city list of " + province);
        return new List<string>();
    }

    public List<string> GetNicknameList(string key)
    {
        if (_playerNicknameDict.ContainsKey(key))
        {
            return _playerNicknameDict[key];
        }

        Debug.LogError("Can not find the nickname of " + key);
        return new List<string>();
    }

    public void LoadShareReward()
    {
        Debug.Log("LoadShareReward begin.");

        XmlDocument xmlDoc = ReadXml("ShareReward");
        _LoadShareReward(xmlDoc);
    }

    /// <summary>
    /// Rows are kept in file order with their reward amounts and the friend counts they require.
    /// </summary>
    private void _LoadShareReward(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("ShareReward");

        _shareRewardDataList.Clear();

        foreach (XmlElement element in node.ChildNodes)
        {
            ShareRewardData shareRewardData = new ShareRewardData();
            shareRewardData._goldNum = int.Parse(element.GetAttribute("goldNum"));
            shareRewardData._diamondNum = int.Parse(element.GetAttribute("diamondNum"));
            shareRewardData._needGoodFriend = int.Parse(element.GetAttribute("needGoodFriend"));
            shareRewardData._needNormalFriend = int.Parse(element.GetAttribute("needNormalFriend"));

            _shareRewardDataList.Add(shareRewardData);
        }

        Debug.Log("LoadShareReward Finished.");
    }

    public void LoadSubmarine()
    {
        XmlDocument xmlDoc = null;

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("Submarine_CustomEdition_Sub");
        }
        else
        {
            xmlDoc = ReadXml("Submarine");
        }

        _LoadSubmarine(xmlDoc);
    }
    /// <summary>
    /// Each submarine is keyed by its typeName attribute and appended to _boatlist in file order. A
    /// missing attribute throws because Attributes[...] returns null. Each property's levels are
    /// keyed by their level attribute.
    /// </summary>
    public void _LoadSubmarine(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("SubmarineList");
        XmlNodeList nodeList = node.ChildNodes;
        _submarineDataDict.Clear();
        _boatlist.Clear();

        foreach (XmlElement element in nodeList)
        {
            SubmarineBaseData submarineData = new SubmarineBaseData();
            submarineData.Name = element.Attributes["name"].Value;
            submarineData.ID = element.Attributes["typeName"].Value;
            submarineData._submarinepicName = element.Attributes["picName"].Value;
            submarineData.mHireExpense = int.Parse(element.Attributes["hireNeed"].Value);
            submarineData.mBuyExpense = int.Parse(element.Attributes["buyNeed"].Value);
            submarineData.mRentTime = float.Parse(element.Attributes["hireTime"].Value);
            submarineData.runSpeed = float.Parse(element.Attributes["bulletSpeed"].Value);
            //清空数据
            submarineData.propertys.Clear();
            submarineData._propertyNameList.Clear();

            foreach (XmlElement ele in element)
            {
                SubmarineProperty subProperty = new SubmarineProperty();
                subProperty.ID = ele.GetAttribute("name");
                subProperty._propertyshowName = ele.GetAttribute("showName");
                subProperty._tip = ele.GetAttribute("tip");

                submarineData._propertyNameList.Add(subProperty.ID);

                foreach (XmlElement subEle in ele)
                {
                    SubmarineProperty.PropertyValue tempAttri = new SubmarineProperty.PropertyValue();
                    tempAttri._level = int.Parse(subEle.GetAttribute("level"));
                    tempAttri.mUpgradeSucceedTip = subEle.GetAttribute("valueShow");
                    tempAttri.Value = float.Parse(subEle.GetAttribute("valueLogic"));
                    tempAttri.Cost = int.Parse(subEle.GetAttribute("needDiamond"));
                    tempAttri.mUnlockLevel = int.Parse(subEle.GetAttribute("needLevel"));
                    tempAttri.mProbability = float.Parse(subEle.GetAttribute("probability"));

                    subProperty.property.Add(tempAttri._level, tempAttri);
                }

                submarineData.propertys.Add(subProperty.ID, subProperty);
            }

            _boatlist.Add(submarineData.ID);
            _submarineDataDict.Add(submarineData.ID, submarineData);

        }

        Debug.Log("LoadSubmarine finished.");
    }

    /// <summary>
    /// Unknown boat types log and return a new empty SubmarineBaseData rather than null.
    /// </summary>
    public SubmarineBaseData GetSubmarineData(string boatType)
    {
        if (_submarineDataDict.ContainsKey(boatType))
        {
            return _submarineDataDict[boatType];
        }
        else
        {
            Debug.LogError("DataManager_submarine: Can not find the submarineType of " + boatType);
            return new SubmarineBaseData();
        }
    }

    /// <summary>
    /// Returns the submarine before boatType in file order; null for the first one or an unknown
    /// type. GetNextSubmarineData mirrors this for the following one.
    /// </summary>
    public SubmarineBaseData GetPreviousSubmarineData(string boatType)
    {
        if (!_boatlist.Contains(boatType))
        {
            Debug.LogError("DataManager_submarine: Can not find the submarineType of " + boatType);
            return null;
        }

        int index = _boatlist.IndexOf(boatType);
        if (index - 1 < 0)
        {
            return null;
        }
        else
        {
            return GetSubmarineData(_boatlist[index - 1]);
        }
    }

    public SubmarineBaseData GetNextSubmarineData(string boatType)
    {
        if (!_boatlist.Contains(boatType))
        {
            Debug.LogError("DataManager_submarine: Can not find the submarineType of " + boatType);
            return null;
        }

        int index = _boatlist.IndexOf(boatType);
        if (index + 1 >= _boatlist.Count)
        {
            return null;
        }
        else
        {
            return GetSubmarineData(_boatlist[index + 1]);
        }
    }

    private void LoadSubmarine_Ext()
    {
        XmlDocument xmlDoc = null;

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("Submarine_CustomEdition_SubExt");
        }
        else
        {
            xmlDoc = ReadXml("Submarine_SubExt");
        }

        _LoadSubmarine_CustomEdition_SubExt(xmlDoc);
    }

    /// <summary>
    /// Every row's name and value go into the dictionary; the row named ExChangeGold also has its
    /// children parsed into _submarine_EvritraExt_GoldList.
    /// </summary>
    private void _LoadSubmarine_CustomEdition_SubExt(XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("SubmarineExt");
        XmlNodeList nodeList = node.ChildNodes;
        _submarine_EvritraExtDictionary.Clear();

        _submarine_EvritraExt_GoldList.Clear();


        foreach (XmlElement element in nodeList)
        {
            string name = element.GetAttribute("name");
            string value = element.GetAttribute("value");

            if (name == "ExChangeGold")
            {
                foreach (XmlElement ele in element)
                {
                    SubmarineExtData exchangeGoldData = new SubmarineExtData();

                    exchangeGoldData.Spention_Start_Count = int.Parse(ele.GetAttribute("used"));
                    exchangeGoldData._idgold_mustsend = int.Parse(ele.GetAttribute("mustsend"));
                    exchangeGoldData._idexchangeratio = int.Parse(ele.GetAttribute("exchangeratio"));

                    _submarine_EvritraExt_GoldList.Add(exchangeGoldData);

                }
            }
            _submarine_EvritraExtDictionary.Add(name, value);

        }

        Debug.Log("_LoadSubmarine_EvritraExt finished.");
    }

    /// <summary>
    /// Logs the requested key and rethrows, so a missing key, which parses null, or a non-numeric
    /// value still reaches the caller.
    /// </summary>
    public int GetSubmarine_EvritraExtInt(string value)
    {
        int tempValue = 0;
        try
        {
            tempValue = int.Parse(GetSubmarine_EvritraExtString(value));
       
        }
        catch (System.Exception)
        {
            Debug.LogError(value);
            throw;
        }

        return tempValue;
    }

    public float GetSubmarine_EvritraExtFloat(string value)
    {
        float tempValue = float.Parse(GetSubmarine_EvritraExtString(value));
        return tempValue;
    }

    public string GetSubmarine_EvritraExtString(string value)
    {
        if (_submarine_EvritraExtDictionary.ContainsKey(value))
        {
            return _submarine_EvritraExtDictionary[value];
        }
        return null;
    }

    /// <summary>
    /// Adds each line of the BadWord text asset as one key; isFinish is set before reading, so even
    /// a failing first call is not repeated.
    /// </summary>
    public void LoadThesaurusDataInits()
    {
        if (isFinish)
        {
            return;
        }
        
        isFinish = true;

        TextAsset binAsset = (TextAsset)Resources.Load("Configs/" + "BadWord", typeof(TextAsset));
        MemoryStream stream = new MemoryStream(binAsset.bytes);
        StreamReader reader = new StreamReader(stream);
        string key = reader.ReadLine();
        while (key != null)
        {
            _threadTree.AddKey(key);
            key = reader.ReadLine();
        }
    }

    public Dictionary<string, WeaponProp> weaponPropList
    {
        get { return _weaponPropDict; }
    }

    /// <summary>
    /// Logs the name and returns null for unknown weapons.
    /// </summary>
    public WeaponProp GetWeaponProp(string name)
    {
        if (!_weaponPropDict.ContainsKey(name))
        {
            Debug.LogError(name);
            return null;
        }

        return _weaponPropDict[name];
    }

    /// <summary>
    /// Goes through GetWeaponName, which throws for a type that has no WeaponExt row.
    /// </summary>
    public WeaponProp GetWeaponProp(WeaponType weaponType)
    {
        string name = GetWeaponName(weaponType);
        return GetWeaponProp(name);
    }

    private void LoadWeaponData()
    {
        Debug.Log("LoadWeaponData starting...");

        XmlDocument xmlDoc = null;

        if (Global.Instance.opt_type == OperatePlatformType.CustomEditionSub)
        {
            xmlDoc = ReadXml("weapon_CustomEdition_Sub");
        }
        else
        {
            xmlDoc = ReadXml("Weapon");
        }

        _LoadWeaponDataXml(xmlDoc);
        Debug.Log("LoadWeaponData finished.");
        
    }

    /// <summary>
    /// Root element is weapons; each weapon's child elements are purchasable properties, and their
    /// children are per-level values keyed by the level attribute. needLevel is stored separately
    /// in propValue.level.
    /// </summary>
    private void _LoadWeaponDataXml(XmlDocument xmlDoc)
    {
        _weaponPropDict.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("weapons").ChildNodes;

        foreach (XmlElement element in nodeList)
        {
            WeaponProp weaponProp = new WeaponProp();

            string nameKey = element.GetAttribute("name");
            weaponProp._exp = float.Parse(element.GetAttribute("exp"));
            weaponProp.cost = int.Parse(element.GetAttribute("consume"));
            weaponProp._maxHit = int.Parse(element.GetAttribute("max_hit"));
            weaponProp._ratio = float.Parse(element.GetAttribute("ratio"));
            weaponProp.shootInterval = float.Parse(element.GetAttribute("fire_time_interval"));
			weaponProp.minRatio = int.Parse(element.GetAttribute("minratio"));
			weaponProp.maxRatio = int.Parse(element.GetAttribute("maxratio"));
            foreach (XmlElement ele in element.ChildNodes)
            {
                WeaponPropExt02 weapon02Data = new WeaponPropExt02();

                string propName = ele.GetAttribute("name");
                string propNameShow = ele.GetAttribute("showName");
                string expense = ele.GetAttribute("expense");

                weapon02Data.ID = propName;
                weapon02Data._propShowName = propNameShow;
                weapon02Data.buyYellowGold = expense;

                foreach (XmlElement subele in ele.ChildNodes)
                {
                    WeaponPropExt02.PropertyValue propValue = new WeaponPropExt02.PropertyValue();

                    propValue._level = int.Parse(subele.GetAttribute("level"));
                    propValue.propertyBrief = subele.GetAttribute("valueShow");
                    propValue.Value = float.Parse(subele.GetAttribute("valueLogic"));
                    propValue.Cost = int.Parse(subele.GetAttribute("needDiamond"));
                    propValue.level = int.Parse(subele.GetAttribute("needLevel"));
                    propValue.probSuccess = float.Parse(subele.GetAttribute("probability"));

                    weapon02Data.Propertys.Add(propValue._level, propValue);
                }
                weaponProp.propID.Add(propName, weapon02Data);
            }

            _weaponPropDict.Add(nameKey, weaponProp);
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown property name, and a null weapon from
    /// GetWeaponProp throws as well.
    /// </summary>
    public WeaponPropExt02 GetWeaponExt02Prop(string weaponName, string propName)
    {
        WeaponProp weaponProp = GetWeaponProp(weaponName);
        WeaponPropExt02 prop02 = weaponProp.propID[propName];
        return prop02;
    }

    public WeaponPropExt02 GetWeaponExt02Prop(WeaponType weaponType, string propName)
    {
        string weaponName = GetWeaponName(weaponType);
        return GetWeaponExt02Prop(weaponName, propName);
    }

    /// <summary>
    /// Maps an enum value to the weapon name in WeaponExt; throws when the enum name has no row.
    /// </summary>
    public string GetWeaponName(WeaponType weaponType)
    {
        string name = weaponType.ToString();

        if (!_weaponPropExtDict.ContainsKey(name))
        {
            throw new Exception("GetWeaponName, could't find the WeaponType:" + name +
                " in WeaponPropExtList.");
        }

        return _weaponPropExtDict[name].lvPropString;
    }

    /// <summary>
    /// Linear reverse lookup; an unknown name logs and returns SE01_BLAST_CANNON.
    /// </summary>
    public WeaponType GetWeaponType(string weaponName)
    {
        foreach (WeaponPropExt prop in _weaponPropExtDict.Values)
        {
            if(prop.lvPropString == weaponName)
            {
                return prop.type;
            }
        }

        Debug.LogError("GetWeaponType, Could't find the weapon:" + weaponName);
        return WeaponType.SE01_BLAST_CANNON;
    }

    /// <summary>
    /// Reads WeaponExt straight from Resources instead of through ReadXml; a missing asset throws
    /// here the same way.
    /// </summary>
    public void LoadWeaponPropExtData()
    {
        Debug.Log("LoadWeaponPropExtData starting...");

        XmlDocument xmlDoc = new XmlDocument();
        TextAsset asset = (TextAsset)Resources.Load("Configs/" + "WeaponExt", typeof(TextAsset));
        xmlDoc.LoadXml(asset.text);

        _LoadWeaponPropExtData(xmlDoc);

        Debug.Log("LoadWeaponPropExtData finished.");
    }

    /// <summary>
    /// Keyed by the typename string, which must parse as a WeaponType name or Enum.Parse throws.
    /// </summary>
    private void _LoadWeaponPropExtData(XmlDocument xmlDoc)
    {
        _weaponPropExtDict.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("WeaponExt").ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            WeaponPropExt weaponPropExt = new WeaponPropExt();

            string nameValue = element.GetAttribute("typename");
            weaponPropExt.type = (WeaponType)Enum.Parse(typeof(WeaponType), nameValue);
            weaponPropExt.lvPropString = element.GetAttribute("weapon_prop_name");

            _weaponPropExtDict.Add(nameValue, weaponPropExt);
        }
    }
}
