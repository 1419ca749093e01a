/*
 * Drives one card in a card-drawing panel. InitKaPai sets the card's type, amount, label and
 * sprite, then Reset shows the Diandu object and hides the Gold object. OpenKaPai flips the card
 * only while it is uncounted and UI_DrawKaPai allows opening; ShowKaPai flips it without counting
 * it. The flip coroutine turns the card about Y up to 90 degrees, swaps the faces, then turns it
 * back to zero over the given time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ItemKaPai : MonoBehaviour
{
    [System.NonSerialized]
    public TypeKaPai kapaiType;
	[System.NonSerialized]
    public int kapaiGoldCount;
    //显示卡牌面积
    public int showIndex;

    //金币
    public GameObject GoldGameObject;
    //点都
    public GameObject DianduGameObject;

    //是否统计过
    bool isCount = false;

    public TweenScale Tween;
    public UILabel Text;
    public UISprite Image;

    //初始化
	public void InitKaPai(int lottery, EnergyAwardData energyAwardData)
    {
        //初始化KapaiType
        kapaiType = energyAwardData.type;

        if (kapaiType == TypeKaPai.TKP_Gold)
        {
            // Truncates the product, then rounds down to a multiple of ten, e.g. awardScore 12.5 ×
            // lottery 3 = 37.5 → 37 → 30.
            kapaiGoldCount = ((int)(energyAwardData.awardScore*lottery)/10)*10;
            Text.text = "X"+kapaiGoldCount;
        }
        else
        {
            // For non-gold cards the amount is the award score truncated, with no lottery
            // multiplier; NGUI color tags wrap the label.
            kapaiGoldCount = (int)energyAwardData.awardScore;
            Text.text = "[ff0000]" + kapaiGoldCount + "元话费[-]";
        }
        Image.spriteName = this.GetSpriteName(kapaiType, kapaiGoldCount);

        // Resizes the sprite to the native size of the newly chosen sprite.
        Image.MakePixelPerfect();

        Reset();
    }
    //获得图片名字
    public string GetSpriteName(TypeKaPai _type, int _count)
    {
        string name="sale_gold_a";
        // Branches on the kapaiType field set by InitKaPai. Gold thresholds: below 1000 gives f,
        // below 2000 gives a, below 10000 gives b, below 50000 gives c, and anything higher gives
        // d; e.g. 2500 gives sale_gold_b.
        if (kapaiType == TypeKaPai.TKP_Gold)
        {
            if (_count < 1000)
            {
                name = "sale_gold_f";
            }
            else if (_count < 2000)
            {
                name = "sale_gold_a";
            }
            else if (_count < 10000)
            {
                name = "sale_gold_b";
            }
            else if (_count < 50000)
            {
                name = "sale_gold_c";
            }
            else
            {
                name = "sale_gold_d";
            }
        }
        else
        {
            name = "showsjhuafei";
        }
        return name;
    }
    //显示卡牌
    public void ShowKaPai(bool _result, float time)
    {
        // Unity cannot start a coroutine on an inactive object, so hidden cards are skipped.
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(IEOpenKaPai(false, _result, time));
        }
    }
    //打开卡牌
    public void OpenKaPai()
    {
        if (isCount == false && UI_DrawKaPai.instance.canOpen)
        {
            StartCoroutine(IEOpenKaPai(true, true));
        }
    }
    //获得卡牌序号
    public int GetKaPaiIndex()
    {
        for (int i = 0; i < UI_DrawKaPai.instance.kaPaiList.Count; i++)
        {
            if (UI_DrawKaPai.instance.kaPaiList[i] == this)
            {
                return i;
            }
        }
        // A card that is not in kaPaiList also yields 0, the same result as the first card.
        return 0;
    }
    //翻牌动画
	IEnumerator IEOpenKaPai(bool _first, bool _result, float _rotationTime = 0.5f)
    {
        //第一次翻
        if (_first)
        {
            // Only a player-opened flip registers with the panel, starts the scale tween, and
            // plays the gold effect and the sound.
            UI_DrawKaPai.instance.AddOpenCount(this);
            Tween.enabled = true;
            if (kapaiType == TypeKaPai.TKP_Gold)
            {
                ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown, transform.position, 1);
            }
            SoundManager.inst.PlaySound(SoundEffect.Effect_FaCaiLa);
        }



        if (_result == true)
        {
            ParticleForUI.instance.UIPLayEffectDouble(UIEffectType.UI_SubmarineLevelUp, transform.position, 1);
        }
        else
        {
            ParticleForUI.instance.UIPLayEffectDouble(UIEffectType.UI_SubmarineLevelUpFailed, transform.position, 1);
        }

        bool harfReverse = false;
		float rotation = 0.0f;
		float rotationSpeed = 180.0f;
		// This is a speed in degrees per second, e.g. 180 / 0.5 s = 360, so the card is edge-on at
		// 0.25 s.
		float rotationTime = rotationSpeed / _rotationTime;
        float timer = 0.0f;
        while (true)
        {
            if (harfReverse == false)
            {
                rotation = timer * rotationTime;
            }
            else
            {
                // Mirrors the first half, falling from 90 degrees toward 0; the Max keeps the
                // angle from going negative once the timer passes the end.
                rotation = Mathf.Max(0.0f, (_rotationTime - timer) * rotationTime);
            }
            transform.eulerAngles = new Vector3(0, rotation, 0);

            if (harfReverse == false)
            {
                // Faces swap once the card is edge-on, and only once, because harfReverse then
                // stays true.
                if (transform.rotation.eulerAngles.y >= 90)
                {
                    DianduGameObject.gameObject.SetActive(!_result);
                    GoldGameObject.gameObject.SetActive(_result);
                    harfReverse = true;
                }
            }
            if (timer > _rotationTime)
            {
                break;
            }
            // Waits for the end of the frame before advancing the timer by that frame's delta
            // time.
            yield return new WaitForEndOfFrame();
            timer += Time.deltaTime;
        }
        // Sets the card flat again after the loop exits.
        transform.eulerAngles = Vector3.zero;
        if (_first)
        {
            // The card counts as opened only after its first flip finishes.
            isCount = true;
        }
    }




    //重置卡牌
    public void Reset()
    {
        // Returns the card to its face-down state so it can be opened again.
        isCount = false;
        Tween.enabled = false;
        DianduGameObject.gameObject.SetActive(true);
        GoldGameObject.gameObject.SetActive(false);
    }
}
