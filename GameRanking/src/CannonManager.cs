/*
 * Keeps the cannon weapon switcher UI in step with WeaponManager. SelectChangeWeapon turns a
 * clicked object's name into a WeaponType and hands it to WeaponManager. UpdateUIForWeapon swaps
 * the shown weapon object and relabels the previous and next preview slots around it, following
 * WeaponManager's order. WeaponLists ties each WeaponType to its display object and icon sprite
 * names. FindSpritename lays out those icons, while CountSpriteExpense and InitExpose spell a
 * weapon's cost as one digit sprite per child. The Now_Comb, Preface_Comb and Next_Comb fields
 * carry the shown state from one call to the next.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


[Serializable]
public class CannonData
{
    /// <summary>
    /// Key matched against a WeaponType. In UpdateUIForWeapon the first matching entry wins; in
    /// FindSpritename every matching entry is applied in turn.
    /// </summary>
    public WeaponType weaponType;
    /// <summary>
    /// Object that becomes Now_Comb when this weapon is selected.
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// Sprite names joined by ':'. Each part goes to one child of the icon parent, so "a:b" fills
    /// two children.
    /// </summary>
    public string iconname;
}

public class CannonManager : MonoBehaviour
{
    //单例模式
    private static CannonManager instance;
    public static CannonManager Instance
    {
        get
        {
            // Found on first access and cached. It stays null while no CannonManager exists in the
            // loaded scenes, so the search runs again on the next access.
            if (instance == null)
            {
                instance = FindObjectOfType<CannonManager>();
            }
            return instance;
        }
    }


    /// <summary>
    /// 当前武器UI模型
    /// </summary>
    public Transform CombList;
    public GameObject Comb;
    /// <summary>
    /// The weapon object currently shown. UpdateUIForWeapon hides it, replaces it with the match
    /// from WeaponLists and shows the new one.
    /// </summary>
    public GameObject Now_Comb;
    /// <summary>
    /// Previous and next slots. Only their names and icon children change, and each name is set to
    /// a WeaponType member name, the form SelectChangeWeapon parses.
    /// </summary>
    public GameObject Preface_Comb;
    public GameObject Next_Comb;
    public GlobalNumCount gunMul;
    public GlobalNumCount tempP;
    public Transform cannonFirePos;

    /// <summary>
    /// 当前武器列表
    /// </summary>
    [SerializeField]
    public List<CannonData> WeaponLists = new List<CannonData>();

    /// <summary>
    /// 选择武器 更换武器
    /// </summary>
    public void SelectChangeWeapon(GameObject go)
    {
        // While isSkillState is set (a no-cost trial weapon), switching weapons is refused with an on-screen message.
        if(MainLogic.instance.isSkillState)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("无消耗武器不能切换武器和倍率", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Trans, 1.0f, 0, true);
            return;
        }

        string weapontyp = go.name;
        // Enum.Parse throws when the object's name is not a WeaponType member name.
        WeaponType tmp = (WeaponType)Enum.Parse(typeof(WeaponType), weapontyp);

        WeaponManager.Instance.ChangerCurWeapon(tmp);
    }

    /// <summary>
    /// 选择武器 更换武器更新UI
    /// </summary>
    public Weapon UpdateUIForWeapon(WeaponType weapontype)
    {
        List<WeaponType> mWeaponList = WeaponManager.Instance.weaponTypes;
        WeaponType Preweapontype = WeaponType.SE01_BLAST_CANNON;
        WeaponType Nextweapontype = WeaponType.SE01_BLAST_CANNON;

        // 获取当前索引的上一个索引和下一个索引
        for (int i = 0; i < mWeaponList.Count; ++i)
        {
            // Neighbours wrap around: index 0 takes the last entry as previous, and the last index
            // takes entry 0 as next. In a list of four, index 3 gives previous 2 and next 0. If
            // the type is absent, both stay SE01_BLAST_CANNON.
            if (weapontype == mWeaponList[i])
            {
                if (i == 0)
                {
                    Preweapontype = mWeaponList[mWeaponList.Count-1];
                    Nextweapontype = mWeaponList[i + 1];
                }
                else if (i == mWeaponList.Count-1)
                {
                    Preweapontype = mWeaponList[i - 1];
                    Nextweapontype = mWeaponList[0];
                }
                else
                {
                    Preweapontype = mWeaponList[i -1];
                    Nextweapontype = mWeaponList[i + 1];
                }
                break;
            }
        }

        //使武器排到最前并显示
        Now_Comb.SetActive(false);

        //加载图集
        for (int i = 0; i < WeaponLists.Count; ++i)
        {
            if (weapontype == WeaponLists[i].weaponType)
            {
                // If no entry matches, Now_Comb keeps the object just hidden, and it is shown
                // again below.
                Now_Comb = WeaponLists[i].gameObject;
                Preface_Comb.name = Preweapontype.ToString();
                Next_Comb.name = Nextweapontype.ToString();
                break;
            }
        }

        // The check is made on the current weapon, but it hides or shows the icon child of both
        // neighbour slots.
        if ((int)weapontype >= 20)//泡泡、跳弹不用倍率图片
        {
            Preface_Comb.transform.GetChild(0).gameObject.SetActive(false);
            Next_Comb.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            Preface_Comb.transform.GetChild(0).gameObject.SetActive(true);
            Next_Comb.transform.GetChild(0).gameObject.SetActive(true);

            FindSpritename(Preweapontype, Preface_Comb.transform.GetChild(0));
            FindSpritename(Nextweapontype, Next_Comb.transform.GetChild(0));
        }


        Now_Comb.SetActive(true);

        // Returns whatever Weapon component sits on the shown object, or null when it has none.
        Weapon comb = Now_Comb.GetComponent<Weapon>();
        return comb;
    }

    /// <summary>
    /// 查找对应武器的spritename
    /// </summary>
    /// <param name="weapontype">武器名字</param>
    /// <param name="WeaponParent">父节点</param>
    public void FindSpritename(WeaponType weapontype, Transform WeaponParent)
    {
        //子弹Sprite
        for (int j = 0; j < WeaponLists.Count; ++j)
        {
            // The loop does not break, so duplicate entries for one type are each applied and the
            // last one wins.
            if (weapontype == WeaponLists[j].weaponType)
            {
                string[] weaponsp = WeaponLists[j].iconname.Split(':');
                for (int k = 0; k < weaponsp.Length; ++k)
                {
                    // WeaponParent needs at least as many children as there are icon parts. Part k
                    // gets depth 70 - k, so earlier parts draw above later ones.
                    UISprite sprite = WeaponParent.GetChild(k).GetComponent<UISprite>();
                    sprite.gameObject.SetActive(true);
                    sprite.spriteName = weaponsp[k];
                    sprite.depth = 70 - k;
                    sprite.width = 45;
                    sprite.height = 55;
                }

                // Hides children beyond the parts, which may be left over from a weapon with more
                // icon parts.
                for (int i = weaponsp.Length; i < WeaponParent.childCount; i++)
                {
                    WeaponParent.GetChild(i).gameObject.SetActive(false);
                }

                //重新排列
                WeaponParent.GetComponent<UIGrid>().cellWidth = 10;
                // After the icons are laid out, the cost digits are written into the parent's
                // first grandchild, WeaponParent.GetChild(0).GetChild(0).
                WeaponParent.GetComponent<UIGrid>().Reposition();

                //倍率Sprite 
                CountSpriteExpense(WeaponParent.GetChild(0).GetChild(0), weapontype);
            }
        }
    }

    /// <summary>
    /// 厨房炮台倍率数值计算sprite显示
    /// </summary>
    public void CountSpriteExpense(Transform Tchild, WeaponType _weaponType)
    {
        // The cost comes from DataManager by way of the weapon's name. A cost of 150 becomes the
        // chars '1', '5' and '0', giving sprites white_1, white_5 and white_0 on the first three
        // children.
        string weaponname = DataManager.Instance.GetWeaponName(_weaponType);
        int num = DataManager.Instance.GetWeaponProp(weaponname).cost;

        char[] RedMul = num.ToString().ToCharArray();

        //把数字分离 用子对象显示sprite
        for (int i = 0; i < RedMul.Length; ++i)
        {
            // Tchild needs one child per digit; any further children are hidden below.
            UISprite sprite = Tchild.GetChild(i).GetComponent<UISprite>();
            sprite.spriteName = "white_" + RedMul[i];
            
            sprite.depth = 71;
            sprite.width = 12;
            sprite.height = 16;
            Tchild.GetChild(i).gameObject.SetActive(true);
        }

        //不够的隐藏
        for (int i = RedMul.Length; i < Tchild.childCount; i++)
        {
            Tchild.GetChild(i).gameObject.SetActive(false);
        }

        // Digits are packed at 10-unit spacing.
        UIGrid Grid = Tchild.GetComponent<UIGrid>();
        Grid.cellWidth = 10;
        Grid.Reposition();
    }

    /// <summary>
    /// Same digit layout as CountSpriteExpense, but at 22x22, depth 58 and 20-unit spacing, and it
    /// takes the WeaponProp directly. Every child is first reset and hidden, then one child per
    /// digit is shown, so a shorter cost leaves no stale digits.
    /// </summary>
    public void InitExpose(Transform pobj, WeaponProp info)
    {
        //分离数字显示
        char[] redMul = info.cost.ToString().ToCharArray();

        for (int i = 0; i < pobj.childCount; ++i)
        {
            pobj.GetChild(i).GetComponent<UISprite>().width = 22;
            pobj.GetChild(i).GetComponent<UISprite>().height = 22;
            pobj.GetChild(i).GetComponent<UISprite>().depth = 58;
            pobj.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < redMul.Length; ++i)
        {
            pobj.GetChild(i).gameObject.SetActive(true);
            pobj.GetChild(i).GetComponent<UISprite>().spriteName = "white_" + redMul[i];
        }

        pobj.GetComponent<UIGrid>().cellWidth = 20;
        pobj.GetComponent<UIGrid>().Reposition();
    }
}
