using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;

/// <summary>
/// Holds game-wide state on an object that survives scene loads. Other code reaches it through
/// Instance, which is looked up lazily in the scene. Awake measures the screen's world-space
/// half-size for PointInScreen. Start runs Init once: platform pre-init, player loading, config
/// loading, player attribute setup and repair, game data reload, the enter-game stats event and
/// sound setup, in that order. The rest are helpers for app codes, extracting zip entries,
/// reflective value setters and the "scodelist" check.
/// </summary>
public class Global : MonoBehaviour {
	
	public bool isdebug = true;
	
	[NonSerialized]
	public string versionID;
	
	/// <summary>
	/// This string is only used by GetCodeKey, as the pool it draws characters from.
	/// </summary>
	private static string codeKey = "42141242124241124221412";
	
	public static int DeepLimit = 1100; 	
	public static int MaxDeep = 2500;
	
	
	public string initScene = "scene1";
	
	/// <summary>
	/// Finds the first Global in the loaded scenes and caches it. Awake does not set the cache, so
	/// the value is null until some Global exists.
	/// </summary>
	public static Global             Instance
    {
		get
		{
			if (instance == null) 
				instance = UnityEngine.Object.FindObjectOfType<Global>();
			return instance;
		}
	}
	
	/// <summary>
	/// Builds the token once per run and caches it in codeToken, so every later call returns the
	/// same string. Its length is 5 to 9, because the upper bound of Random.Range is exclusive, and
	/// each character is drawn from the first 20 characters of codeKey.
	/// </summary>
	public static string GetCodeKey()
    {
		if (codeToken == null)
		{
			char[] cs = Global.codeKey.ToCharArray();
			StringBuilder builder = new StringBuilder();
			int length = UnityEngine.Random.Range(5, 10);
			for (int i = 0; i < length; i++)
			{
				int idx = UnityEngine.Random.Range(0, 20);
				Char ch = cs[idx];
				builder.Append(ch);
			}
			codeToken = builder.ToString();
		}
		
		return codeToken;
	}
		
	/// <summary>
	/// LoadPlayer fills this field. Init, InitPlayerAttrib, SetAppSCode and GetInstalledTime all
	/// read it without a null check.
	/// </summary>
	[NonSerialized]
	public Player newPlayer;
	
	[NonSerialized]
	public float limitRight;
	
	[NonSerialized]
	public float limitTop;

    public OperatePlatformType opt_type;

    [NonSerialized]
    public ThirdPlatformType mPlatformType;
	
	/// <summary>
	/// This is true once Init has finished, and Init returns at once while it is set.
	/// </summary>
	public bool needInit = false;
	
	public string appVcode;
	
	[NonSerialized]
	public string appTcode;
	
	[NonSerialized]
	public int appScode;
	
	[NonSerialized]
	public int clientState;
	
	
	[NonSerialized]
	public bool loadFlag = false;

	// Set by the start-up screens, read by DataManager and the actions.
	[NonSerialized]
	public bool IsCheckVersion;
	[NonSerialized]
	public string SceneName;
	public string _energyTypeName = "Default";
	[NonSerialized]
	public string LoginCmd;
	public string LoginSubCmd;
	public static int MIN_XML_VERSION = 1;
	public static int MAX_XML_VERSION = int.MaxValue;

	public class GPVersionProb { public bool 相机视角可以缩放; }
	public static GPVersionProb s_GPVersionProb = new GPVersionProb();
	
	private static string codeToken = null;
	
	private static Global instance;
	
	public List<string> SpriteCache = new List<string>();
	
	/// <summary>
	/// InitPlayerAttrib sets recordTime to the local time only on a player's first initialization,
	/// so this returns when the record was first set up.
	/// </summary>
	public System.DateTime GetInstalledTime()
	{
		return newPlayer.recordTime;
	}
	
	void Awake()
	{		
		// Keeps this object alive through Application.LoadLevel, so Instance stays valid in later
		// scenes.
		DontDestroyOnLoad(this.gameObject);
		// Requires an object named "Camera" that has a Camera component, otherwise the next line
		// throws.
		GameObject obj = GameObject.Find("Camera");
		Camera cam = obj.GetComponent<Camera>();
		Vector3[] pos = new Vector3[2];
		// Converts the bottom-right and top-left screen corners to world space. Their differences
		// give the full visible width and height; for example, x values of 5 and -5 give a
		// limitRight of 5.
		pos[0] = cam.ScreenToWorldPoint(new Vector3((float)Screen.width, 0, 0));
		pos[1] = cam.ScreenToWorldPoint(new Vector3(0, (float)Screen.height, 0));
		// Half the world width and height of the screen, which PointInScreen uses as half-extents
		// around the center.
		limitRight = Mathf.Abs(pos[1].x - pos[0].x) / 2f;
		limitTop = Mathf.Abs(pos[1].y - pos[0].y) / 2f;
		
		mPlatformType = ThirdPlatformType.Platform_None;
	}
	
	void Start()
	{
		Init();		
	}
	
	void OnDestroy()
	{
		foreach(string path in SpriteCache)
		{
			GameObject obj = GameObject.Find("objName");
			if(obj != null)
			{
				DestroyImmediate(obj);
			}
		}
	}	
	
	public void SetClientState(int state)
	{
		clientState = state;
	}
	
	public void LoadPlayer()
    {
        // Falls back to a new Player when loading gives nothing, so newPlayer is not null after
        // this.
        newPlayer = Player.Load();
		
		if(newPlayer == null)
		{
			newPlayer = new Player();
		}
	}

	//从文件里提取单个文件
	public static byte[][] UnDeFile(string FilePath,string dir,string fileName,string key,
		string subdir,string subfileName)
	{
		// Returns at most two buffers, each an entry's whole data: slot 0 for the entry matching
		// fileName or containing key, slot 1 for subfileName; a slot stays null if nothing matched.
		if (!File.Exists(FilePath)) return null;

		// These flags let the scan stop early, but only once both wanted entries have been read.
		bool first_find = false;
		bool sec_find = false;
		byte[][] contents = new byte[2][];
		// The file is opened twice. ZipInputStream walks the entries in order, and the ZipFile
		// built on the second stream reads each matched entry's data by entry.
		using (ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(FilePath)))
		{
			using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
			{
				ICSharpCode.SharpZipLib.Zip.ZipEntry entry;
				
				ICSharpCode.SharpZipLib.Zip.ZipFile zipfile = new ICSharpCode.SharpZipLib.Zip.ZipFile(fs);
                while ((entry = s.GetNextEntry()) != null)
                {
                    string entry_fileName = Path.GetFileName(entry.Name);
                    string s_entry_fileName = entry_fileName.ToLower();
                    string sBuf = key;

					// Lowercasing both sides makes the key test case-insensitive. A null key turns
					// the key test off, leaving only the exact fileName match.
					if (sBuf != null && sBuf.Length != 0)
					{
						sBuf = sBuf.ToLower();
					}
					
					// && binds tighter than ||, so this reads: exact name match, or (key not null
					// and lowercased name contains key).
					if (entry_fileName == fileName || sBuf != null && s_entry_fileName.Contains(sBuf))
					{
						string entry_subdir = Path.GetDirectoryName(entry.Name);
						if (entry_subdir == dir)
						{
							byte[] buffer = new byte[4096];
							MemoryStream ms = new MemoryStream();
							using (Stream a = zipfile.GetInputStream(entry))
							{
								// Reads block by block until the entry's data is exhausted.
								int size;
								while ((size = a.Read(buffer, 0, buffer.Length)) > 0)
									ms.Write(buffer, 0, size);
							}
							byte[] c = ms.ToArray();
							// If only slot 0 keeps matching, a later matching entry in `dir`
							// overwrites the earlier data.
							contents[0] = c;
							first_find = true;
						}
					}

                    if (entry_fileName == subfileName)
                    {
                        string entry_subdir = Path.GetDirectoryName(entry.Name);

                        if (entry_subdir == subdir)
                        {
                            byte[] buffer = new byte[4096];
                            MemoryStream ms = new MemoryStream();
                            using (Stream a = zipfile.GetInputStream(entry))
                            {
                                int size;
                                while ((size = a.Read(buffer, 0, buffer.Length)) > 0)
                                    ms.Write(buffer, 0, size);
                            }
                            byte[] c = ms.ToArray();
                            contents[1] = c;
                            sec_find = true;
                        }
                    }

                    if (first_find && sec_find)
                    {
                        break;
                    }
                }
			}
			
			// Null is returned only when the file is missing. Otherwise the array comes back even
			// if both slots are still null.
			return contents;
		}		
	}

	
	/// <summary>
	/// The order matters: the player is loaded before configs, and InitPlayerAttrib and
	/// ReparePlayerAttrib need both. If config loading fails, it is logged and a message box is
	/// shown, but Init goes on.
	/// </summary>
	public void Init()
    {
        if (needInit)
        {
            return;
        }

        Platform.Instance.PreInit();
        FishScriptMain.Instance.PreInit();

        LoadPlayer();
		
		try
		{
			DataManager.Instance.LoadConfigs();
			
		}
		catch (Exception ex)
		{
			Debug.LogError("LoadConfigs exception:" + ex);

            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "加载配置文件出错，数据已损坏，请重新安装!");
		}
		
        InitPlayerAttrib();        
		ReparePlayerAttrib();

        DataManager.Instance.ReloadGameData(false);

        FishScriptMain.Instance.Init();
		
		// Parallel arrays, where keys[i] names values[i], sent as one "user_entergame" stats
		// event.
		string[] keys = new string[5];
        string[] values = new string[5];

        keys[0] = "userid";
        values[0] = newPlayer.accountId.ToString();

        keys[1] = "channel";
        values[1] = Player.CurrentChannelName;

        keys[2] = "level";
        values[2] = newPlayer.level.ToString();

        keys[3] = "golds";
        values[3] = newPlayer.gold.ToString();
        
        keys[4] = "diamonds";
        values[4] = newPlayer.diamondNum.ToString();

        Platform.Instance.CallSendGameStats("user_entergame", keys, values);
		
		DataManager.Instance.StartGetMCodes();

        InitSound();

        needInit = true;

	}

    void InitSound()
    {
        // Volume is applied only below 0.99. For example, 0.5 sets both music and sound, while 1.0
        // leaves the SoundManager defaults.
        if (Platform.soundVolume < 0.99f)
        {
            SoundManager.inst.SetMusicVolume(Platform.soundVolume, 0.5f);
            SoundManager.inst.SetSoundVolume(Platform.soundVolume);
        }
    }

    /// <summary>
    /// Runs on every Init, including for saved players. It adds any missing starting weapons from
    /// "StartUsedWeapon", and a WeaponAttrib for every key in weaponPropList. Existing entries are
    /// left untouched. Enum.Parse throws if a configured name is not a WeaponType member.
    /// </summary>
    public void ReparePlayerAttrib()
    {
        string globalVarName = "StartUsedWeapon";
        string[] strweapon = DataManager.Instance.GetGlobalVarStringArr(globalVarName);
        for (int i = 0; i < strweapon.Length; i++)
        {
            WeaponType weapontype = (WeaponType)Enum.Parse(typeof(WeaponType), strweapon[i]);
            if (!newPlayer.weaponListAttirb.ContainsKey(weapontype))
            {
                WeaponListAttrib attrib = new WeaponListAttrib();
                attrib.weaponType = weapontype;
                attrib.UnlockHours = 0;

                newPlayer.weaponListAttirb.Add(attrib.weaponType, attrib);
            }
        }

        foreach (string key in DataManager.Instance.weaponPropList.Keys)
        {
            WeaponType weapontpye = DataManager.Instance.GetWeaponType(key);
            if (!newPlayer.weaponAttribs.ContainsKey(weapontpye))
            {
                newPlayer.weaponAttribs.Add(weapontpye, new WeaponAttrib());
            }
        }
    }

    /// <summary>
    /// Sets up a new player only once: the isInited check returns early for a player that is
    /// already set up. Starting gold, diamonds, skill counts, weapons and ratio all come from
    /// config global vars.
    /// </summary>
    public void InitPlayerAttrib()
    {
        if (newPlayer.isInited)
        {
            return;
        }
		
		newPlayer.gold = DataManager.Instance.GetGlobalVarInt("StartGold");
        
		newPlayer.diamondNum = DataManager.Instance.GetGlobalVarInt("StartDiamond");

        newPlayer.dayFirstShootCount = DataManager.Instance.GetFireSpeedSkill()._initialCount;
        newPlayer.dayCanFirstShootCount = DataManager.Instance.GetChongFengExSkill()._initialCount;

        string globalVarName = "StartUsedWeapon";
        string[] strweapon = DataManager.Instance.GetGlobalVarStringArr(globalVarName);
        for (int i = 0; i < strweapon.Length; i++)
        {
            WeaponListAttrib attrib = new WeaponListAttrib();
            attrib.weaponType = (WeaponType)Enum.Parse(typeof(WeaponType), strweapon[i]);
            attrib.UnlockHours = 0;

            if (!newPlayer.weaponListAttirb.ContainsKey(attrib.weaponType))
            {
                newPlayer.weaponListAttirb.Add(attrib.weaponType, attrib);
            }
        }
		
		newPlayer.goldRate = 1.0f;
		newPlayer.expRate = 1.0f;
		newPlayer.weaponRatioAttrib.currentRatio = DataManager.Instance.GetGlobalVarInt("StartUsedRatio");
        // The maximum ratio starts equal to the starting ratio.
        newPlayer.weaponRatioAttrib.maxRatio = newPlayer.weaponRatioAttrib.currentRatio;
		
        foreach (string key in DataManager.Instance.weaponPropList.Keys)
        {
            WeaponType weapontpye = DataManager.Instance.GetWeaponType(key);
            if (!newPlayer.weaponAttribs.ContainsKey(weapontpye))
            {
                newPlayer.weaponAttribs.Add(weapontpye, new WeaponAttrib());
            }
        }
		
		InitSubMarineAttrib();

        newPlayer.recordTime = System.DateTime.Now;

        FishScriptMain.Instance.InitPlayer();

        // This is set last, so every step above runs again if the method is called before it
        // completes.
        newPlayer.isInited = true;
    }
	
	public void SetAppVCode( string code)
	{
		appVcode = code;
	}
	
	/// <summary>
	/// Triggers the forced exit only when both codes are nonzero and they differ. For example,
	/// appScode 3 with loginSystemCode 2 triggers it, while loginSystemCode 0 never does.
	/// </summary>
	public void SetAppSCode( int code )
	{
		appScode = code;

        if (appScode != 0 
                && (int)newPlayer.loginSystemCode != 0
                && (int)newPlayer.loginSystemCode != Instance.appScode)
        {
            // Sets FishScriptMain's IsServerStop_NoSend flag at once, before the two-second delay.
            FishScriptMain.Instance.IsServerStop_NoSend = true;
            StartCoroutine(DelayShowExitMsg());
        }
    }



    IEnumerator DelayShowExitMsg()
    {
        yield return new WaitForSeconds(2);

        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "存档不正确，将被重转置，请退出后重进游戏！",
                                        delegate()
                                        {
                                            // Quitting is the only action wired to the box, so
                                            // dismissing it ends the app.
                                            Application.Quit();
                                        }
                     );
    }
	
	
	//point is center ;
	public bool PointInScreen(Vector3 point)
	{
		return PointInScreen(point, 0, 0);
	}
	
	/// <summary>
	/// Treats the world origin as the screen center, which is why Awake stores half-extents. The
	/// bounds are strict, so a point exactly on the edge counts as outside. Positive margins widen
	/// the area and negative margins shrink it. For example, limitRight 5 and x_add 1 accept x in
	/// (-6, 6).
	/// </summary>
	public bool PointInScreen(Vector3 point, float x_add, float y_add)
	{
		float limit_r = limitRight + x_add;
		float limit_t = limitTop + y_add;
		
		if (point.x > (limit_r * -1) && point.x < limit_r 
		        && point.y > (limit_t * -1) && point.y < limit_t)
		{
			return true;
		}
		
		return false;
	}
	
	public void SetAppTCode( string code )
	{
		appTcode = code;
	}
	
	public string GetVersionIdent()
	{
        return "ANDROID";
	}
	
	/// <summary>
	/// Rebuilds the table from scratch: one entry per boat in _boatlist, with every upgrade
	/// property from that boat's data starting at SeInt(0). Any earlier upgrade values are
	/// discarded.
	/// </summary>
	void InitSubMarineAttrib()
	{
		Instance.newPlayer.submarineAttirb.Clear();
		foreach ( string key in DataManager.Instance._boatlist)
		{
			SubmarineAttrib attrib = new SubmarineAttrib();
			attrib.name = key;
			attrib.attributeList.Clear();
			List<string> upgradelist = DataManager.Instance.GetSubmarineData(key)._propertyNameList;
			foreach (string temp_s in upgradelist)
			{
				attrib.attributeList.Add(temp_s, new SeInt(0));
			}
			
			Instance.newPlayer.submarineAttirb.Add(attrib.name, attrib);
		}
	}


    /// <summary>
    /// For encode_type 0, 1 or 2, builds a type name by joining Platform string fields. It then
    /// resolves that type, looks up a public static method named by two more fields and invokes it
    /// with the value. Any other encode_type does nothing. Type.GetType returns null for an unknown
    /// name, and the next call would then throw.
    /// </summary>
    public void SetEncodeValue(int encode_type, int value)
    {
        if (encode_type == 0)
        {
            string sys_rePlat = Platform.CodePart + Platform.StageAntiPart + Platform.CheatObscuredPart + Platform.TypesPart + Platform.ObscuredPart + Platform.IntPart;

            Type reP = Type.GetType( sys_rePlat );

            string autoMethodName = Platform.SetNewCryPart + Platform.PtoKeyPart;

            MethodInfo autoMethod = reP.GetMethod(autoMethodName, BindingFlags.Static | BindingFlags.Public);

            object[] args = new object[1];
            args[0] = value;

            autoMethod.Invoke(null, args);
        }
        else if (encode_type == 1)
        {
            string sys_infohelper = Platform.CodePart + Platform.StageAntiPart + Platform.CheatObscuredPart + Platform.TypesPart + Platform.ObscuredPart2 + Platform.FloatPart;

            Type infoType = Type.GetType(sys_infohelper);

            string methodName = Platform.SetNewCryPart + Platform.PtoKeyPart;

            MethodInfo infoMethod = infoType.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);

            object[] args = new object[1];
            args[0] = value;

            infoMethod.Invoke(null, args);
        }
        else if (encode_type == 2)
        {
            string sys_infohelper = Platform.CodePart + Platform.StageAntiPart + Platform.CheatObscuredPart + Platform.TypesPart + Platform.ObscuredPart2 + Platform.BoolPart;
            Type infoType = Type.GetType(sys_infohelper);

            string methodName = Platform.SetNewCryPart + Platform.PtoKeyPart;
            MethodInfo infoMethod = infoType.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);

            object[] args = new object[1];
            // In the default unchecked context the byte cast keeps only the low 8 bits, so 300
            // becomes 44.
            args[0] = (byte)value;

            infoMethod.Invoke(null, args);
        }
    }
		
	/// <summary>
	/// "scodelist" is a space-separated list of integers, and the method returns true when `type`
	/// is one of them. For example, with "1 3 7", type 3 gives true and type 4 gives false. A
	/// missing list, or one of at most one character, also gives true. Items that do not parse are
	/// skipped, and any other exception is logged and gives false. The `text` parameter is not
	/// used.
	/// </summary>
	public bool CheckSCode(int type, string text)
	{
		try
		{
			string list = DataManager.Instance.GetGlobalVarString("scodelist");
			
			if (list == null || list.Length <= 1)
			{
				//防闪屏，没有取到或者取到为空，均认为服务器关闭
				return true;
			}
			
			if (list != null)
			{
				string[] splite = list.Split(new char[]{' '});
				if (splite != null)
				{
					for (int i=0; i<splite.Length; ++i)
					{
						try
						{
							int item = int.Parse(splite[i]);
							if (type == item)
							{
								return true;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("CheckSCode:" + ex);
		}
		
		return false;
	}
	
	public bool IsNetworkReachability()
	{
		// Only NotReachable counts as offline, so carrier data and local network both count as
		// reachable.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}
		
		return true;
	}
	
	public int RandomRange(int a, int b)
	{	
		// The integer overload excludes b, so RandomRange(0, 3) returns 0, 1 or 2.
		return UnityEngine.Random.Range(a,b);
	}

}
