/*
 * Card-draw window. On open it builds ten card items once, gives every card an award and runs a
 * free first shuffle animation. Later shuffles cost diamonds. Opening a card re-rolls the awards,
 * grants gold or telephone fare and reveals the other cards. isShuffling blocks new shuffles and
 * closing while an animation runs. shuffleCount picks the cost key, and canOpen and allShown track
 * the state after each shuffle. The expected order is OnOpen, Init, Shuffle and IEShuffle, then
 * AddOpenCount, IEShowAllKaPai and RefreshUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_DrawKaPai : UIWindow
{
    public GameObject kaPaiTemplate;
    public Transform kaPaiGrid;
    // 內部函式
    private bool isInited = false;
    public int shuffleCount = 0;
    public bool canOpen = false;
    public bool isShuffling;
    private bool allShown = false;
    private int kaPaiParam;
    private EnergyAwardData curAwardData;
    // reference
    public GlobalNumCount goldNumCount;
    public UILabel lotteryLabel;
    public UILabel shuffleCostLabel;
    public List<ItemKaPai> kaPaiList = new List<ItemKaPai>();
    public List<Vector3> kaPaiPositions = new List<Vector3>();
    private List<EnergyAwardData> otherAwardList = new List<EnergyAwardData>();
    //系統函式
    private static UI_DrawKaPai _instance;
    /// <summary>
    /// Looked up with FindObjectOfType on first access and cached; if no window exists it returns
    /// null and searches again on the next access.
    /// </summary>
    public static UI_DrawKaPai instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UI_DrawKaPai>();
            }
            return _instance;
        }
    }

    //自定義函式
    public void Init()
    {
        // Guard so the ten cards are created only once across repeated openings.
        if ( isInited )
        {
            return;
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject item = Instantiate(kaPaiTemplate) as GameObject;
            item.SetActive(true);
            item.transform.parent = kaPaiGrid;
            item.transform.localScale = Vector3.one;
            var kaPai = item.GetComponent<ItemKaPai>();
            // showIndex equals the card's list position; ShuffleShowKaPai relies on this to skip
            // the chosen card when filling the others.
            kaPai.showIndex = i;
            kaPaiList.Add(item.GetComponent<ItemKaPai>());
        }

        var grid = kaPaiGrid.GetComponent<UIGrid>();
        // Lays out the new children; IEShuffle later records these positions as the cards' home
        // slots.
        grid.Reposition();

        isInited = true;
    }

    public override void OnOpen(string param)
    {
        // param must be integer text, or int.Parse throws; the raw string is also shown in
        // lotteryLabel.
        kaPaiParam = int.Parse(param);
        lotteryLabel.text = param;
        base.OnOpen(param);
        Init();

        int index = UnityEngine.Random.Range(0, kaPaiList.Count);
        ShuffleShowKaPai(kaPaiList[index]);

        // Reset so the Shuffle call just below takes the free branch.
        shuffleCount = 0;
        Shuffle();
    }

    public override void CloseWindow()
    {
        // Closing is ignored while the shuffle animation runs.
        if (!isShuffling)
        {
            base.CloseWindow();
            MainLogic.instance.ReSetCurSkllTypeNormal();
        }            
    }

    public void Shuffle()
    {
        if (isShuffling)
        {
            return;
        }
        allShown = false;
        // Only the first shuffle is free. Later ones cost GetEnergyValue keyed by the count as
        // text; for example, the second shuffle looks up "1".
        if (shuffleCount == 0)
        {
            int index = UnityEngine.Random.Range(0, kaPaiList.Count);
            ShuffleShowKaPai(kaPaiList[index]);
            RefreshUI();

            StartCoroutine(IEShuffle());
        }
        else if (Global.Instance.newPlayer.diamondNum >= DataManager.Instance.GetEnergyValue(shuffleCount.ToString()))
        {
            // Diamonds are deducted before the animation starts.
            Global.Instance.newPlayer.diamondNum -= DataManager.Instance.GetEnergyValue(shuffleCount.ToString());
            UI_Main.Instance.RefreshDiamondCount();
            int index = UnityEngine.Random.Range(0, kaPaiList.Count);
            ShuffleShowKaPai(kaPaiList[index]);
            RefreshUI();

            StartCoroutine(IEShuffle());
        }
        else
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, DataManager.Instance.GetEnergyValue(shuffleCount.ToString()) + ":钻石不足！:翻牌");
        }
    }

    IEnumerator IEShuffle()
    {
        // StartCoroutine runs this body up to the first yield immediately, so isShuffling is
        // already true when Shuffle returns.
        isShuffling = true;
        var time = 0.0f;
        float duration = 1f;
        var flipAngle = 720.0f; //翻轉角度
        var flipTime = 0.2f; //翻轉時間
        var interval = 0.1f;
        yield return new WaitForEndOfFrame();

        //記錄最初的位置
        kaPaiPositions.Clear();
        for (int i = 0; i < kaPaiList.Count; i++)
        {
            kaPaiPositions.Add(kaPaiList[i].transform.localPosition);
        }

        yield return new WaitForSeconds(interval);
        // Flips the cards face up one by one, 0.1 s apart; with ten cards this takes about one
        // second.
        for (int i = 0; i < kaPaiList.Count; i++)
        {
            kaPaiList[i].ShowKaPai(true, flipTime);
            yield return new WaitForSeconds(interval);
        }

        yield return new WaitForSeconds(flipTime);

        //翻卡片的等待時間
        var waitTime = DataManager.Instance.GetGlobalVarFloat("kapai_wait_time");
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < kaPaiList.Count; i++)
        {
            kaPaiList[i].ShowKaPai(false, flipTime);
        }

        yield return new WaitForSeconds(flipTime);
        //收回到中心位置
        time = 0.0f;
        while (true)
        {
            for (int i = 0; i < kaPaiList.Count; i++)
            {
                var kaPaiTransform = kaPaiList[i].transform;
                // Lerp starts from the current value each frame, so motion eases out. Lerp clamps
                // t to 0..1, and the pass made once time reaches duration snaps every card exactly
                // onto the target.
                kaPaiTransform.localPosition = Vector3.Lerp(kaPaiTransform.localPosition, Vector3.zero, time / duration);
                kaPaiTransform.eulerAngles = Vector3.Lerp(kaPaiTransform.eulerAngles, new Vector3(0, 0, flipAngle), time / duration);
            }
            // Checked after applying the lerp, so the final pass uses a factor of at least 1.
            if (time >= duration)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }
        time = 0.0f;

        //移動回記錄的位置
        while (true)
        {
            for (int i = 0; i < kaPaiList.Count; i++)
            {
                var kaPaiTransform = kaPaiList[i].transform;
                // Index i matches kaPaiPositions because kaPaiList order never changes during the
                // animation.
                kaPaiTransform.localPosition = Vector3.Lerp(kaPaiTransform.localPosition, kaPaiPositions[i], time / duration);
                kaPaiTransform.eulerAngles = Vector3.Lerp(kaPaiTransform.eulerAngles, new Vector3(0, 0, 720f), time / duration);
            }
            if (time >= duration)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }

        // Incremented only after the animation, so the next cost key equals the number of finished
        // shuffles.
        shuffleCount += 1;
        // Allows one card to be opened; AddOpenCount clears this flag again.
        canOpen = true;
        isShuffling = false;
        RefreshUI();
    }

    void ShuffleShowKaPai(ItemKaPai kaPai)
    {
        int index = kaPai.showIndex;
        // An integer roll in 0..999999, since Range excludes its integer maximum.
        var randomValue = UnityEngine.Random.Range(0, 1000000);
        //檢查如果是電話費，那麼要檢查是否達到最大值
        while (true)
        {
            // Re-rolls while the award is telephone fare and the player's total already exceeds
            // GetTelephoneLimit; a total equal to the limit still accepts it.
            curAwardData = DataManager.Instance.GetEnergyAwardData(randomValue);
            if (curAwardData.type == TypeKaPai.TKP_TelephoneFare)
            {
                if (Global.Instance.newPlayer.telephoneFare > DataManager.Instance.GetGlobalVarInt("GetTelephoneLimit"))
                {
                    randomValue = UnityEngine.Random.Range(0, 1000000);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        kaPai.InitKaPai(kaPaiParam, curAwardData);
        otherAwardList.Clear();
        for (int i = 0; i < DataManager.Instance.monsterCardTypeDic.Count; i++)
        {
            // Builds the pool of awards other than the chosen one, using == to compare.
            if (curAwardData == DataManager.Instance.monsterCardTypeDic[i])
            {
                //本身則pass掉
                continue;
            }
            else
            {
                otherAwardList.Add(DataManager.Instance.monsterCardTypeDic[i]);
            }
        }
        // The other cards draw without replacement, so no two share an award; the pool needs at
        // least count minus one entries, nine with ten cards.
        var count = kaPaiList.Count;
        for (int i = 0; i < index; i++)
        {
            var randomIndex = UnityEngine.Random.Range(0, otherAwardList.Count);
            EnergyAwardData awardData = otherAwardList[randomIndex];
            otherAwardList.RemoveAt(randomIndex);
            kaPaiList[i].InitKaPai(kaPaiParam, awardData);
        }
        for (int i = index + 1; i < count; i++)
        {
            var randomIndex = UnityEngine.Random.Range(0, otherAwardList.Count);
            EnergyAwardData awardData = otherAwardList[randomIndex];
            otherAwardList.RemoveAt(randomIndex);
            kaPaiList[i].InitKaPai(kaPaiParam, awardData);
        }   
    }

    public void AddOpenCount(ItemKaPai kaPai)
    {
        // The award is re-rolled at the moment of opening, so the type and amount read below come
        // from this new roll.
        ShuffleShowKaPai(kaPai);
        if (kaPai.kapaiType == TypeKaPai.TKP_Gold)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("获得金币", IconType.IT_Gold, 3, kaPai.kapaiGoldCount, true);
            // Gold is credited one second later by IEShowGold, while telephone fare below is added
            // at once.
            StartCoroutine(IEShowGold(kaPai.kapaiGoldCount));
        }
        else
        {
            Global.Instance.newPlayer.telephoneFare += kaPai.kapaiGoldCount;
            UI_MessageBoard.Instance.ShowMessageBoard("获得花费" + kaPai.kapaiGoldCount + "元", IconType.IT_None, 3, 0, true);

            UI_Main.Instance.ShowRedPoint(2);
        }
        StartCoroutine(IEShowAllKaPai(kaPai));
        canOpen = false;
    }

    IEnumerator IEShowGold(int gold)
    {
        yield return new WaitForSeconds(1.0f);
        ParticleForUI.instance.ShowEffect(UIEffectType.UI_SubmarineLevelUp, goldNumCount.transform.position, 1);
        Global.Instance.newPlayer.gold += gold;
        goldNumCount.ShowNumber((int)(Global.Instance.newPlayer.gold));
        UI_Main.Instance.RefreshGoldCount();
        // Adds gold times _backEatRatio to leftScore, truncated to an integer; for example, 100
        // gold at 0.25 adds 25.
        Global.Instance.newPlayer.ratioAttrib.leftScore += (int)((float)gold * UI_Main.Instance.taskManager.mCurTaskData._backEatRatio);
    }

    IEnumerator IEShowAllKaPai(ItemKaPai openedKaPai)
    {
        yield return new WaitForSeconds(1);
        var interval = 0.2f;
        var flipTime = 0.1f;
        for (int i = 0; i < kaPaiList.Count; i++)
        {
            // The opened card stays as it is, but the 0.2 s wait still runs for its slot.
            if (kaPaiList[i] != openedKaPai)
            {
                kaPaiList[i].ShowKaPai(true, flipTime);
            }
            yield return new WaitForSeconds(interval);
        }
        // Setting allShown lets RefreshUI show the cost of the next shuffle.
        allShown = true;
        RefreshUI();
    }

    void RefreshUI()
    {
        // Hidden before any draw and once shuffleCount reaches strIntOptionDic.Count + 1 (with 5 entries,
        // after the sixth draw). Otherwise it shows only after every card is revealed, labelled
        // with the next draw's cost.
        if (shuffleCount == 0 || shuffleCount == DataManager.Instance.strIntOptionDic.Count + 1)
        {
            shuffleCostLabel.parent.parent.gameObject.SetActive(false);
        }
        else if(allShown)
        {
            shuffleCostLabel.parent.parent.gameObject.SetActive(true);
            // Uses the same key Shuffle will charge; for example, after the first shuffle, count 1
            // shows the cost stored under "1".
            shuffleCostLabel.text = "X" + DataManager.Instance.GetEnergyValue(shuffleCount.ToString());
        }
        else
        {
            shuffleCostLabel.parent.parent.gameObject.SetActive(false);
        }

        // Shows the current gold total, which IEShowGold updates one second after a gold card is
        // opened.
        goldNumCount.ShowNumber((int)(Global.Instance.newPlayer.gold));
    }//End of RefreshUI()
}
