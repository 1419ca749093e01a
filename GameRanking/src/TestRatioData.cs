using UnityEngine;

/*
 测试的数据
**/
public class TestRatioData
{
    /// <summary>
    /// Round label as a string, not a number.
    /// </summary>
    public string roundLabel;//这次捕鱼是第几轮
    //鱼的
    public float ff_cabbage;
    public float ff_seaGrape;
    public float ff_boxFish;
    //武器的
    public float ww_chilli;
    public float ww_lemon;
    public float ww_blackMeat;
    //大鱼的
    public float df_greySeahorse;
    public float df_bigWheelFish;
    public float df_sharpFin;
    public float extraRatioA;
    public float extraRatioB;
    // what the bullets' hit rolls record and UIManager's debug windows list
    public string fishName;
    public float fishProb;
    public float weaponProb;
    public float currentProb;
    public float diceValue;
    public float exp;
    public float wScore;
    public float nCritical;
    public float wCriticalNumber;
    public float fCriticalNumber;
}
