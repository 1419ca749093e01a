using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Firing, the catch roll, and the ratio and cannon the next shot uses, played from the start on the game scene.
[Collection("Engine")]
public class FireTests
{
    static Player player => Global.Instance.newPlayer;

    // One mouse press on the scene once the cool-down has passed; the change in gold it makes.
    static int Shot()
    {
        Game.Run("wait 0.5");
        int gold = player.gold;
        Game.Run("key Mouse0");
        return player.gold - gold;
    }

    // The digits a number sprite row shows.
    static string Digits(string path)
        => string.Concat(Regex.Matches(Game.Run("show \"" + path + "\""), @"\[white_(\d)\]").Select(m => m.Groups[1].Value));

    [Fact]
    public void AKeyOrMousePressFiresTheCannonOncePerCoolDown()
    {
        Game.Play();
        int gold = player.gold;
        Game.Run("key Space");                                   // fires, and switches auto-fire on
        Assert.Equal(gold - 1, (int)player.gold);                // the first cannon at ratio 1 costs 1 a shot
        Assert.True(MainLogic.instance.isDNFMode);
        Game.Run("key Space");                                   // inside the 0.3 s cool-down: no shot; auto-fire off
        Assert.Equal(gold - 1, (int)player.gold);
        Assert.False(MainLogic.instance.isDNFMode);
        Assert.Equal((gold - 1).ToString(), Digits("UI Root/UI_Main/goldCount"));

        Game.Run("mouse 1100 500");                              // the pointer up and to the right of the cannon
        Assert.Equal(-1, Shot());                                // the mouse fires too, towards it
        Assert.True((Commands.Find("UI Root/Cannon").transform.rotation * Vector3.up).x > 0.5f);
        gold = player.gold;
        Game.Run("key Mouse0");                                  // and not again inside the cool-down
        Assert.Equal(gold, (int)player.gold);

        // A shot that finds no fish leaves at the screen's edge, not out past it.
        Vector3 corner = GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        float past = -1f;
        for (int i = 0; i < 300; i++, Engine.Step())
            foreach (var b in Object.FindObjectsOfType<Bullet>().Where(b => b.bulletHitState == Bullet.BulletState.BS_Runing))
                past = Mathf.Max(past, Mathf.Max(Mathf.Abs(b.transform.position.x) - corner.x, Mathf.Abs(b.transform.position.y) - corner.y));
        Assert.InRange(past, 0f, 0.7f);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheThreeBarrelCannonFiresThreeBulletsAndTheDoubleCannonTurnsAndFiresBothBarrels()
    {
        Game.Play();
        Application.isEditor = true;
        Game.Run("key F5", "wait 3.5", "key F5", "wait 1");      // the editor's soak gives every cannon
        Game.Run("key DownArrow", "key DownArrow", "wait 0.5");
        Assert.IsType<Weapon_Three>(WeaponManager.Instance.curWeapon);
        int gold = player.gold;
        Game.Run("key Space", "key Space");                      // one shot
        Assert.Equal(3, Object.FindObjectsOfType<Bullet>().Count(b => b.Type == BulletType.BU03_THREE_CANNON));
        Assert.Equal(gold - 3 * 3, (int)player.gold);            // three bullets at its cost of 3

        Game.Run("wait 0.5", "key UpArrow", "key UpArrow", "key UpArrow", "wait 0.5");   // past the first cannon to the last
        var two = Assert.IsType<Weapon_TwoControlOne>(WeaponManager.Instance.curWeapon);
        Assert.True(CannonManager.Instance.Comb.activeSelf);    // the barrels' score counters
        Game.Run("mouse 200 500", "key Mouse0");                 // up and to the left of both barrels
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Count(b => b.Type == BulletType.BU20_TwoControl_Cannon));
        Vector3 left = two.bulletAches[0].cannonAnimator.transform.rotation * Vector3.up, right = two.bulletAches[1].cannonAnimator.transform.rotation * Vector3.up;
        Assert.True(left.x < -0.5f && right.x < left.x);         // each barrel turned towards the pointer from its own place
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void AShotThatFindsAFishRollsTheCatchAndOnlyACaughtFishPays()
    {
        Game.Play();
        // A fish just above the muzzle, in the way of every shot fired straight up. The roll is the game's own
        // (the stand-in's Random starts from the same seed at each boot): shoot until the fish is caught.
        Vector3 muzzle = MainLogic.instance.PointUIToWorld(WeaponManager.Instance.curWeapon.bulletAches[0].m_FirePoints[0].position);
        var fish = Object.Instantiate(Commands.Find("FishGroupRoot/group1/fish01")).GetComponent<FishAttrib>();
        fish.transform.position = muzzle + new Vector3(0f, 0.8f, 0f);
        Assert.DoesNotContain("[goldgroup", Game.Run("show \"UI Root/UI_Main/goldStackManager\""));
        int misses = 0;
        Random.seed = 3;                                          // the rolls from here on do not hang on what ran before
        for (int shot = 0; !fish.isDead; shot++)
        {
            Assert.True(shot < 30);
            int gold = player.gold;
            float score = player.rankAttirb.FishScore, exp = player.exp;
            Game.Run("key Space", "key Space", "wait 0.5");      // one shot: auto-fire on, and off again at once
            Assert.True(player.exp > exp);                       // a hit gives experience, caught or not
            if (fish.isDead)
            {
                Assert.Equal(gold - 1 + 2, (int)player.gold);    // fish01 pays its score of 2 times the ratio
                Assert.True(player.rankAttirb.FishScore > score);
            }
            else
            {
                misses++;
                Assert.Equal(gold - 1, (int)player.gold);
                Assert.Equal(score, (float)player.rankAttirb.FishScore);
            }
        }
        Assert.True(misses > 0);
        Game.Run("send \"UI Root/UI_Exp\" ShowExp");           // the experience bar's hover numbers follow the hits
        Assert.Contains("mLabel \"" + player.exp + "/100\"", Game.Run("show \"UI Root/UI_Exp\""));
        Game.Run("wait 1.5");                                     // the coins fly to the gold stack, which shows them
        Assert.Contains("[goldgroup", Game.Run("show \"UI Root/UI_Main/goldStackManager\""));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheNextShotUsesTheChosenRatioAndCannonAndLockedOnesAreRefused()
    {
        Game.Play();
        // The ratio window marks x5 and x10 locked until levels 2 and 3; x2 makes the next shot cost 2.
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_Ratio\"");
        string window = Game.Run("show \"UI Root/UI_Ratio/ratioGrid\"");
        Assert.Contains("\"Lv 2\"", window);
        Assert.Contains("\"Lv 3\"", window);
        Game.Run("send \"UI Root/UI_Ratio\" ChangeRatio \"UI Root/UI_Ratio/ratioGrid/2\"");
        Assert.Null(UIManager.instance._currentView);
        Assert.Equal(-2, Shot());
        // The window takes a locked ratio as well; the ratio button then moves it on, past x10, to x1.
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_Ratio\"", "send \"UI Root/UI_Ratio\" ChangeRatio \"UI Root/UI_Ratio/ratioGrid/5\"",
            "send \"UI Root/UI_Main\" OnChangeZoomRatio");
        Assert.Equal(1, (int)player.weaponRatioAttrib.currentRatio);

        // The player owns only the first cannon (tile 41). Picking the second (42) offers it for sale and keeps the first.
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_SelectCanon\"", "send \"UI Root/UI_SelectCanon\" SelectCannon \"UI Root/UI_SelectCanon/grid/42\"");
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Assert.Equal(WeaponType.SE01_BLAST_CANNON, WeaponManager.Instance.curWeaponType);
        Game.Run("send \"UI Root/UIMessageBox\" OnCancel", "send \"UI Root/UI_SelectCanon\" CloseWindow");
        // The down key switches to it all the same, but its shot is refused with the offer and costs nothing.
        Game.Run("wait 0.5", "key DownArrow");                  // (the cursor the windows showed goes first)
        Assert.Equal(WeaponType.SE02_TWO_CANNON, WeaponManager.Instance.curWeaponType);
        Assert.Equal(0, Shot());
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Assert.False(player.weaponListAttirb.ContainsKey(WeaponType.SE02_TWO_CANNON));
        // Back to the owned cannon through the window: the next shot is its own again.
        Game.Run("send \"UI Root/UIMessageBox\" OnCancel", "send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_SelectCanon\"",
            "send \"UI Root/UI_SelectCanon\" SelectCannon \"UI Root/UI_SelectCanon/grid/41\"");
        Assert.Equal(WeaponType.SE01_BLAST_CANNON, WeaponManager.Instance.curWeaponType);
        Assert.Equal(-1, Shot());
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
