/*
 * Spawns the reward effects for a catch: pooled props that fly from a screen point to a target,
 * NGUI score bubbles spelled out sprite by sprite, and one-shot praise effects. Each public Show
 * method starts coroutines. Each coroutine first waits a random delay of up to nubberTime seconds.
 * It then takes an inactive object from a pool list in the passed data, or instantiates one and
 * adds it, and configures and activates it. Props are handed to Gold.MotionParabola for their
 * flight, while score bubbles are built as a sprite-name array and laid out by ShowScoreNGUI.
 * nubberTimeMore enlarges every spawned object by the factor (1 + nubberTimeMore).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class GoldManager : MonoBehaviour 
{	
	public	PropFlyData			goldData;		//飞金币的数据
	public	PropFlyData			goldData02;		//飞金币的数据
	public	PropFlyData			dimaondData;	//飞钻石的数据
	public	PropFlyData			starData;		//飞星星的数据
	public	PropFlyData			discountCardData;
	public	GoldScoreData		goldScoreData;  //弹分得分的数据
    public	GoldScoreData		criScoreObj;  //弹分得分的数据
	public	GoldScoreData		criScoreObj02;  //弹分得分的数据
    public GoldScoreData extraScoreObj; //额外分得分的数据
	public	GoldScoreData		diamondScoreObj;
	public    GoldScoreData		diamondAddScoreObj;
	public	BangZanCoolData 	bangZanCoolData;
	public    FlyData			flyData;

    public float nubberTime;//出现捕鱼币的时间设置 0.1-1s 

    public float nubberTimeMore;//多打时的出现时间设置 0.1-1s
	
	/// <summary>
	/// Cached by Instance on first access; stays null until a GoldManager is found in the scene.
	/// </summary>
	private static GoldManager _instance;
	
	//单例模式
	public static GoldManager Instance
	{
		get
		{
			// Looks the component up only while the cache is empty; if the scene has none,
			// FindObjectOfType returns null and so does Instance.
			if (_instance == null)
			{
				_instance = FindObjectOfType( typeof(GoldManager) ) as GoldManager;
			}
			return _instance;
		}
	}
	
	//显示获得后Gold
	public void ShowZanBangCool(Vector3 pos , int count){
		// count selects the effect entry in ShowFishEffect, so it is a 1-based index into
		// bangZanCoolData._KeyArr, not an amount.
		StartCoroutine( ShowFishEffect(bangZanCoolData , pos , count));
	}
	
	//交给统一活动
	public void ShowGetGolds(Vector3 startPos, int count,int multip, GoldOnTargetReachedDelegate onTargetReached = null , int type = 1) {
		// The last argument is multip divided by count, e.g. multip 50 and count 5 give 10; this
		// is float division, so count 0 yields infinity or NaN instead of throwing.
		StartCoroutine(_CreatProp(goldData,startPos, count, false, onTargetReached , type , (float)multip/(float)count));
	}

	//显示获得后分数
	public	void	ShowGoldScore( Vector3 pos, int count, int _extScore){
		StartCoroutine(	_CreatScoreForGold( goldScoreData,pos,count));
		// The extra bubble and the headline appear only for extra scores of 300 or more; the != 0
		// test is already implied by that.
		if (_extScore != 0 && _extScore >= 300)
		{
            StartCoroutine(_CreatExtScoreForGold(extraScoreObj, pos, _extScore));

		    // The headline shows the sum, e.g. count 120 and _extScore 300 show "420".
		    int headScore = count + _extScore;
		    UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayFaCaila, headScore.ToString());
		}
	}

	//显示获得的金币
	public	void	ShowNumber(Vector3 pos , int num,GoldScoreData dataobj){
		StartCoroutine(_CreatScoreForGold(dataobj,pos,num));
	}

	public	void	ShowCriScore(Vector3 pos,int num,int num02){
		StartCoroutine(_CreatCriScoreForGold(criScoreObj,pos,num));
		// The second bubble starts 0.1 units right of the first; each coroutine waits its own
		// random delay, so either may appear first.
		StartCoroutine(_CreatScoreForGold02(criScoreObj02,pos + Vector3.right * 0.1f,num02));
	}

	//显示获得的星星
	public	void	ShowStar( Vector3 startPos, int count) {
		StartCoroutine(_CreatProp(starData,startPos, count, false, null, 0, 0f));
	}

	//显示打折卡
	public	void	ShowDiscountCard( Vector3 startPos, int count){
		StartCoroutine(_CreatProp(discountCardData,startPos,count,false, null, 0, 0f));
	}

	//显示金币
	public void ShowGold(Vector3 startPos, int count , int bulletPower , int miss)
	{
		// Forwards with the default callback and type 1; bulletPower becomes the multip value.
		ShowGetGolds( startPos, count,bulletPower);
	}
		
	//显示金币
	public	void ShowGold02(Vector3 startPos, int count,int money, GoldOnTargetReachedDelegate onTargetReached = null)
	{
		// Like ShowGetGolds but uses goldData02 and always type 1; money divided by count is
		// passed as the last argument.
		StartCoroutine(_CreatProp(goldData02,startPos, count, false, onTargetReached,1,(float)money / (float)count));
	}
	
	//显示钻石
	public void ShowDimaond(Vector3 startPos,int count,int money, GoldOnTargetReachedDelegate onTargetReached = null , int type = 1)
	{
		StartCoroutine(_CreatProp(dimaondData,startPos, count, false, onTargetReached,type, (float)money / (float)count));
		// The diamond score bubble appears 0.1 units above the UI diamond icon, not at startPos.
		StartCoroutine(_CreatScoreForGold(diamondScoreObj,GoldMainUITarget.Instance.diamondIcon.position + Vector3.up * 0.1f,money));
	}


	//返回一个Coin
	private Gold returnGold( PropFlyData data)
	{
		Gold gold = null;
		// Reuses the first inactive prop in the pool; a prop becomes reusable once it is
		// deactivated.
		for (int i = 0; i < data.m_Props.Count; i++) 
		{
			if (!data.m_Props[i].gameObject.activeSelf)
			{
				gold = data.m_Props[i].GetComponent<Gold>();
				break;
			}
		}
		
		// With no free prop, one is instantiated under m_Tr_Point, its scale reset, and it is
		// added to the pool so later calls can reuse it. The prefab must carry a Gold component.
		if (gold == null) 
		{
			GameObject coin = (GameObject)Instantiate(data.m_Prop);
			coin.transform.parent = data.m_Tr_Point;
			coin.transform.localScale = Vector3.one;
			
			gold = coin.GetComponent<Gold>();	
			
			data.m_Props.Add(coin);
		}
		return gold;
	}
	
	public	void	StarChangeTarget(bool change){
		// A _CreatProp call still waiting out its first delay picks up the new target, since the
		// path end is read only after that wait.
		if(change){
			starData.m_Target = UI_Main.Instance.starEffect.transform;
		}
		else{
			starData.m_Target = UI_Main.Instance.starTarget.GetChild(2);
		}
	}

	#region Funcional Operator Part
	//确定动作对象，数量，位置的的操作
	IEnumerator _CreatProp(PropFlyData data,Vector3 startPos , int count , bool yes , GoldOnTargetReachedDelegate onTargetReached = null , int type = 1 , float speed = 1){
		// Random delay in [0, nubberTime] seconds, e.g. nubberTime 0.5 gives up to half a second,
		// so effects from one catch start at different times.
		yield return new WaitForSeconds(Random.Range(0f, nubberTime * 10f) / 10f);

		// One sound per call, not per prop.
		SoundManager.inst.PlaySound(SoundEffect.SE_GetGold);
		// Example: PropScale 1 and nubberTimeMore 0.2 give a scale of 1.2 on every axis.
		Vector3 scale = Vector3.one * data.PropScale*(1+nubberTimeMore);
		// path is reused for every prop and only its start point changes. The end point is read
		// once here, so if data.m_Target moves during the loop, later props still fly to the old
		// position.
		Vector3[] path = new Vector3[]{Vector3.zero,data.m_Target.position};
		//飞金币
		for (int i = 0; i < count; i++)
		{
			// The Vector2 cast drops z, so props spawn at z 0 within ±offset of startPos in x and
			// y.
			Vector3 thisPos = (Vector3)(Vector2)startPos + new Vector3(Random.Range(-data.offset,data.offset), Random.Range(-data.offset,data.offset),0);
			
			path[0] = thisPos;
			
			Gold goldscript = returnGold(data);
			goldscript.gameObject.transform.position = thisPos;
			goldscript.transform.localScale = scale;
			// Child 0 must hold both a UISprite and a NewNguiSpriteAnimation; both are set before
			// SetActive, so a reused prop shows this data's sprites and not the previous ones.
			goldscript.transform.GetChild(0).GetComponent<UISprite>().spriteName = data._key;
			goldscript.gameObject.name = data._key;

            var tempAnimation = goldscript.transform.GetChild(0).GetComponent<NewNguiSpriteAnimation>();
            tempAnimation.namePrefix = data.namePrefix;
            tempAnimation.sprites = data.m_PicNameList;

			goldscript.gameObject.SetActive(true);
			
			goldscript.MotionParabola(path , scale,yes,onTargetReached , type , speed);

			// Waits again after each prop, so count props spread over up to count × nubberTime
			// seconds.
			yield return new WaitForSeconds(Random.Range(0f, nubberTime * 10f) / 10f);
		}
	}
    #endregion

    #region 气泡部分
    /// <summary>
    /// 对应返回一个NGUI气泡
    /// 先找显示隐藏的，然后添加
    /// </summary>
    /// <param name="goldSocreObj"></param>
    /// <returns></returns>
    GameObject ReturnScoreCache(GoldScoreData goldSocreObj)
    {
        GameObject goldScorePrefab = null;
        var cachedScoreList = goldSocreObj.mList_Score;
        // The loop has no break, so the last inactive bubble in the list is the one reused.
        for (int i = 0; i < cachedScoreList.Count; i++)
        {
            if (!cachedScoreList[i].activeSelf)
            {
                goldScorePrefab = cachedScoreList[i];
            }
        }
        if (goldScorePrefab == null)
        {
            // The new bubble is added to mList_Score and stays in the pool after it is hidden.
            goldScorePrefab = (GameObject)Instantiate(goldSocreObj.Prefab_score);
            goldScorePrefab.transform.parent = goldSocreObj.Trans_Parent;
            cachedScoreList.Add(goldScorePrefab);
        }
        return goldScorePrefab;
    }

    /// <summary>
    /// 吃到会弹金币的鱼,弹出气泡结算分数
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="count"></param>
    /// <returns></returns>
	IEnumerator _CreatCriScoreForGold(GoldScoreData goldSocreObj,Vector3 pos,int count)
	{
		yield return new WaitForSeconds(Random.Range(0f, nubberTime * 10f) / 10f);
		// z is dropped and the data's _offset is added; the call at the end shifts the bubble a
		// further 0.3 right.
		Vector3 pos01 = (Vector3)(Vector2)pos + new Vector3(goldSocreObj._offset.x,goldSocreObj._offset.y,0);
		Vector3 scale = Vector3.one * goldSocreObj.ScoreScale * (1+nubberTimeMore);
        #region 新代码
        int extraNum = 4;//添加的额外字符数量 ；
        char[] ChCounter = count.ToString().ToCharArray();
        // Layout: an effect sprite, three blank entries, key+"x", one entry per digit and a final
        // "gold_%". For count 25, totleNum is 8: effect, blank, blank, blank, key x, key 2, key 5,
        // gold_%.
        int totleNum = ChCounter.Length + extraNum + 2;//额外的Item 数量 特效 数值 最后%显示

        string[] spriteName = new string[totleNum];
        for (int i = 0; i < totleNum; i++)
        {
            if (i == 0)
            {
                spriteName[i] = "flsh_bjijl_1";
                continue;
            }
            if (i < extraNum)
            {
                spriteName[i] = " ";
                continue;
            }
            if (i == extraNum)
            {
                spriteName[i] = goldSocreObj._key + "x";
                continue;
            }
            if(i == totleNum - 1)
            {
                spriteName[i] = "gold_%";
                continue;
            }
            // Digits start right after index extraNum, so i - extraNum - 1 maps i = 5 to the first
            // digit.
            string tempStr = ChCounter[i - extraNum-1].ToString();
            spriteName[i] = goldSocreObj._key + tempStr;
        }
        ShowScoreNGUI(goldSocreObj, spriteName, pos01 + Vector3.right * 0.3f, scale);
        #endregion
    }

    /// <summary>
    /// 吃到有气泡的鱼弹出气泡结算分数
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    IEnumerator _CreatExtScoreForGold(GoldScoreData goldSocreObj, Vector3 pos, int count)
    {
        yield return new WaitForSeconds(Random.Range(0f, nubberTime * 10f) / 10f);
        float sigf = Mathf.Sign(MainLogic.instance.PointUIToScreen(pos).x - Screen.width * 2 / 3);

        // The bubble is placed at the head score icon plus 0.3 right, not at pos.
        Vector3 destinationPos = GoldMainUITarget.Instance.headScoreIcon.position;
        Vector3 pos01 = destinationPos;

        Vector3 scale = Vector3.one * goldSocreObj.ScoreScale * (1 + nubberTimeMore);

        #region 新代码

        int extraNum = 2;//添加的额外字符数量 ；
        char[] ChCounter = count.ToString().ToCharArray();
        // Layout: "fish_ewai_1", "..", key+"+", then one entry per digit. For 300 this gives 6
        // entries, the last three being key 3, key 0, key 0.
        int totleNum = ChCounter.Length + extraNum + 1;//额外的Item 数量 特效 数值 最后%显示

        string[] spriteName = new string[totleNum];
        for (int i = 0; i < totleNum; i++)
        {
            if (i == 0)
            {
                spriteName[i] = "fish_ewai_1";
                continue;
            }
            if (i < extraNum)
            {
                spriteName[i] = "..";
                continue;
            }
            if (i == extraNum)
            {
                spriteName[i] = goldSocreObj._key + "+";
                continue;
            }
            string tempStr = ChCounter[i - extraNum - 1].ToString();
            spriteName[i] = goldSocreObj._key + tempStr;
        }
        ShowScoreNGUI(goldSocreObj, spriteName, pos01 + Vector3.right * 0.3f, scale);
        #endregion
    }

    /// <summary>
    /// 结算分值的操作2751
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="count"></param>
    /// <returns></returns>
	IEnumerator _CreatScoreForGold(GoldScoreData goldSocreObj, Vector3 startPos,int count)
	{
		yield return new WaitForSeconds(Random.Range(0f, nubberTime * 10f) / 10f);
		Vector3 pos01 = (Vector3)(Vector2)startPos + new Vector3(goldSocreObj._offset.x,goldSocreObj._offset.y,0);
		Vector3 scale = Vector3.one * goldSocreObj.ScoreScale * (1+nubberTimeMore);
        #region 新代码
        int extraNum = 0;//添加的额外字符数量 ；
        char[] ChCounter = count.ToString().ToCharArray();
        // Layout: key+"+" followed by the digits, e.g. 120 gives key+, key1, key2, key0.
        int totleNum = ChCounter.Length + extraNum + 1;//额外的Item 数量 特效 数值 最后%显示

        string[] spriteName = new string[totleNum];
        for (int i = 0; i < totleNum; i++)
        {
            if (i == 0)
            {
                spriteName[i] = goldSocreObj._key + "+";
                continue;
            }
            string tempStr = ChCounter[i - extraNum - 1].ToString();
            spriteName[i] = goldSocreObj._key + tempStr;
        }
        ShowScoreNGUI(goldSocreObj, spriteName, pos01, scale);
        #endregion
    }
    /// <summary>
    /// 摸到海星的显示分数
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="count"></param>
    /// <returns></returns>
	IEnumerator _CreatScoreForGold02(GoldScoreData goldSocreObj, Vector3 startPos, int count)
	{
		yield return new WaitForSeconds(Random.Range(0f, nubberTime * 10f) / 10f);
		Vector3 pos01 = (Vector3)(Vector2)startPos + new Vector3(goldSocreObj._offset.x,goldSocreObj._offset.y,0);
		Vector3 scale = Vector3.one * goldSocreObj.ScoreScale * (1+nubberTimeMore);
        #region 新代码
        int extraNum = 0;//添加的额外字符数量 ；
        char[] ChCounter = count.ToString().ToCharArray();
        int totleNum = ChCounter.Length + extraNum + 1;//额外的Item 数量 特效 数值 最后%显示

        string[] spriteName = new string[totleNum];
        for (int i = 0; i < totleNum; i++)
        {
            if (i == 0)
            {
                // Same layout as _CreatScoreForGold, but the first entry is key+" " instead of the
                // plus sign.
                spriteName[i] = goldSocreObj._key + " ";
                continue;
            }
            string tempStr = ChCounter[i - extraNum - 1].ToString();
            spriteName[i] = goldSocreObj._key + tempStr;
        }
        ShowScoreNGUI(goldSocreObj, spriteName, pos01 , scale);
        #endregion
    }

    void ShowScoreNGUI(GoldScoreData goldSocreObj,string[] strName,Vector3 pos01,Vector3 scale)
    {
        GameObject goldScorePrefab = null;
        goldScorePrefab = ReturnScoreCache(goldSocreObj);
        // Grows the bubble by cloning child 0 until it has one child per name, so the prefab needs
        // at least one child with a UISprite.
        if (strName.Length > goldScorePrefab.transform.childCount)
        {
            for (int i = goldScorePrefab.transform.childCount; i < strName.Length; i++)
            {
                GameObject sprite_new = Instantiate(goldScorePrefab.transform.GetChild(0).gameObject)as GameObject;
                sprite_new.transform.parent = goldScorePrefab.transform;
                sprite_new.transform.localScale = Vector3.one;
            }
        }
        for (int i = 0; i < strName.Length; i++)
        {
            GameObject sprite = goldScorePrefab.transform.GetChild(i).gameObject;
            UISprite sp = sprite.GetComponent<UISprite>();
            // The two effect sprite names get fixed sizes; every other entry uses the data's
            // spriteSize.
            if (strName[i] == "fish_ewai_1")
            {
                sp.width = 142;
                sp.height = 80;
            }
            else if (strName[i] == "flsh_bjijl_1")
            {
                sp.width = 278;
                sp.height = 80;
            }
            else
            {
                sp.width = (int)goldSocreObj.spriteSize.x;
                sp.height = (int)goldSocreObj.spriteSize.y;
            }
            sp.spriteName = strName[i];
            sprite.SetActive(true);
        }
        // Children left over from a longer number are hidden, so a reused bubble shows only this
        // number.
        for (int i = strName.Length; i < goldScorePrefab.transform.childCount; i++)
        {
            goldScorePrefab.transform.GetChild(i).gameObject.SetActive(false);
        }
        goldScorePrefab.transform.position = pos01;
        goldScorePrefab.transform.localScale = scale;
        goldScorePrefab.gameObject.SetActive(true);
        UIGrid gird = goldScorePrefab.GetComponent<UIGrid>();
        // Spacing scales with ScoreScale; Reposition lays out the children after their sprites and
        // sizes are set.
        gird.spacing = goldSocreObj.Interval * goldSocreObj.ScoreScale;
        gird.Reposition();
    }
    #endregion

    GameObject returnFishEffect(BangZanCoolData data)
    {
        GameObject goldScorePrefab = null;
        // Unlike ReturnScoreCache, this reuses the first inactive effect.
        for (int i = 0; i < data.mList_Fonts.Count; i++)
        {
            if (!data.mList_Fonts[i].activeSelf)
            {
                goldScorePrefab = data.mList_Fonts[i];
                break;
            }
        }
        if (goldScorePrefab == null)
        {
            goldScorePrefab = (GameObject)Instantiate(data.m_Prefab);
            goldScorePrefab.transform.parent = data.Trans_Parent;
            // This scale is overwritten in ShowFishEffect once the effect is shown.
            goldScorePrefab.transform.localScale = Vector3.one * data.EffectScale;
            data.mList_Fonts.Add(goldScorePrefab);
        }
        return goldScorePrefab;
    }

    IEnumerator ShowFishEffect(BangZanCoolData data , Vector3 startPos,int count)
    {
        yield return new WaitForSeconds(Random.Range(0f, nubberTime * 10f) / 10f);
        Vector3 scale = Vector3.one * data.EffectScale *(1+nubberTimeMore);

        // Converts the world position into UI space and drops z.
        startPos = (Vector2)MainLogic.instance.PointWorldToUI(startPos);

        GameObject obj = returnFishEffect(data);
        // count picks an entry by its 1-based position. A count of 0 or more than
        // data._KeyArr.Length throws an index error.
        string nameStart = data._KeyArr[count - 1]._key;
        obj.transform.GetChild(0).GetComponent<UISprite>().spriteName = nameStart;
        obj.transform.position = startPos;
        obj.transform.localScale = scale;
        obj.SetActive(true);
        SoundManager.inst.PlaySound(data._KeyArr[count - 1]._sound_id);
    }
}
