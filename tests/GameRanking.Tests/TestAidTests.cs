using UnityEngine;
using Xunit;

// The developers' test aids in the game scene: F5 starts and stops the auto-fire soak, the key overlay shows
// the last key and the frame rate, F4 draws each bullet's radii.
[Collection("Engine")]
public class TestAidTests
{
    [Fact]
    public void F5GrantsEveryCannonAndFiresEveryHalfSecondUntilF5Again()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        Game.Run("key F5", "key F9", "wait 1");                  // a player build: the editor's keys do nothing
        Assert.False(TestRoot.Instance.isTestStart);
        Assert.False(UI_ActivityEditor.Instance.EditorRoot.activeSelf);
        Application.isEditor = true;
        Game.Run("key F5", "wait 5");
        Assert.All(WeaponManager.Instance.weaponTypes, w => Assert.True(p.weaponListAttirb.ContainsKey(w)));
        Assert.True(SubmarineManager.Instance.GetCurSubmarineAttrib().unlockedForever);
        Assert.Equal(10010, (int)p.diamondNum);                  // topped up once it is at or below 10000
        BulletAche gun = WeaponManager.Instance.curWeapon.bulletAches[0];
        Assert.True(Time.time - gun.m_LastFireTime <= 0.5f);

        Game.Run("key F5", "wait 2");
        Assert.False(TestRoot.Instance.isTestStart);
        Assert.True(Time.time - gun.m_LastFireTime >= 2f);       // no shot since
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheKeyOverlayShowsTheLastKeyAndTheFrameRate()
    {
        Game.Play();
        Game.Run("key A", "wait 2");
        string screen = Game.Run("show");
        Assert.Contains("GUI \"Input:A      Value:97\"", screen);
        Assert.Contains("GUI \"FPS:30\"", screen);
    }

    [Fact]
    public void F4DrawsTheBulletsCatchRadiusUntilF4Again()
    {
        Game.Play();
        Application.isEditor = true;
        Game.Run("key F4", "key Return", "wait 0.1");
        Assert.True(UIManager.instance.IsDebugMode);
        Bullet bullet = GameObject.Find("Bullets").transform.GetChild(0).GetComponent<Bullet>();
        LineRenderer circle = bullet.transform.GetChild(0).GetComponent<LineRenderer>();
        Assert.True(circle.enabled);
        Assert.Equal(21, circle.positionCount);                  // 20 segments, closed
        Assert.Equal(new Vector3(bullet.Speed, 0f, 0f), circle.GetPosition(0));
        Assert.Equal(bullet.Speed2, bullet.transform.GetChild(1).GetComponent<LineRenderer>().GetPosition(5).y, 4);   // the full-hit radius, at 90 degrees

        Game.Run("key F4");
        Assert.False(circle.enabled);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
