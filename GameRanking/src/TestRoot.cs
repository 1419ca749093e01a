/*
 * Soak test driven by a coroutine. After a 3-second wait it grants every weapon type and unlocks
 * the current submarine. It then fires at a random screen point every half second, switching
 * weapons and topping up diamonds as it goes, until TestStart is called with isTestStart false.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TestRoot : MonoBehaviour
{
    private static TestRoot instance;
    public static TestRoot Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<TestRoot>();
            }
            return instance;
        }
    }
    public bool isTestStart = false;

    bool isStart = false;
    public void TestStart()
    {
        // StopCoroutine by name only halts a coroutine that was started with the same string, so
        // both calls use "IETestStart".
        if (isTestStart)
            StartCoroutine("IETestStart");
        else
            StopCoroutine("IETestStart");
    }

    IEnumerator IETestStart()
    {
        yield return new WaitForSeconds(3);

        for (int i = 0; i < WeaponManager.Instance.weaponTypes.Count; i++)
        {
            UI_Mall.Instance.MallAddWeapon(1, System.DateTime.Now, WeaponManager.Instance.weaponTypes[i], 1, string.Empty);
        }

        SubmarineManager.Instance.GetCurSubmarineAttrib().unlockedForever = true;
        SubmarineManager.Instance.StartUseing();

        int offset = 0;
        while (true)
        {
            offset++;
            // Adds 10000 whenever the balance is at most 10000, so 9500 becomes 19500.
            if (Global.Instance.newPlayer.diamondNum <= 10000)
            {
                Global.Instance.newPlayer.diamondNum += 10000;
            }

            // x is an int in [0, width), and y is a float over the top 80% of the screen height.
            Vector3 pos = new Vector3(Random.Range(0, Screen.width), Random.Range(Screen.height * .2f, Screen.height), 0);
            InputManager.Instance.FireInput(pos);

            // At 0.5 s per tick, 30 ticks is about 15 s, 300 ticks about 150 s, and the reset
            // after 7200 ticks about an hour. The reset sets offset to 0, which also passes the
            // 300-tick check in that same tick.
            if (offset % 30 == 0)
            {
                int index = Random.Range(0, WeaponManager.Instance.weaponTypes.Count);
                WeaponType type = WeaponManager.Instance.weaponTypes[index];
                WeaponManager.Instance.ChangerCurWeapon(type);
            }

            if (offset > 7200)
            {
                offset = 0;
                for (int i = 0; i < WeaponManager.Instance.weaponTypes.Count; i++)
                {
                    UI_Mall.Instance.MallAddWeapon(1, System.DateTime.Now, WeaponManager.Instance.weaponTypes[i], 1, string.Empty);
                }
            }

            if (offset % 300 == 0)
            {
                SubmarineManager.Instance.GetCurSubmarineAttrib().unlockedForever = true;
                SubmarineManager.Instance.StartUseing();
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
