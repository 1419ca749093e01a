using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Save and load: quitting saves the player; the next start loads him from the data folder, unless the save
// was made for another channel.
[Collection("Engine")]
public class SaveTests
{
    const string Save = "FISH_LocalPlayer_Default_0_";

    // The program starts again: a fresh engine on the data folder the last run left (put back before the first
    // frame, where the player is loaded).
    static void Restart(Action<string> beforeStart = null)
    {
        string dir = Application.persistentDataPath;
        var files = Directory.GetFiles(dir).ToDictionary(f => Path.GetFileName(f), File.ReadAllBytes);
        Game.Boot();
        foreach (var f in files) File.WriteAllBytes(Path.Combine(dir, f.Key), f.Value);
        beforeStart?.Invoke(dir);
    }

    // The player of the first run: what he won, bought and reached, saved when the program quits.
    static Player PlayAndQuit()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        p.gold = 1234; p.diamondNum = 56; p.level = 4;
        UI_Mall.Instance.MallAddWeapon(0, DateTime.Now, WeaponType.SE02_TWO_CANNON, 0, "");
        Game.Run("quit");
        return p;
    }

    [Fact]
    public void QuittingAndStartingAgainRestoresThePlayer()
    {
        Player before = PlayAndQuit();
        Restart();
        Game.Run("wait 8", Game.FirstSea, "wait 5");
        Player p = Global.Instance.newPlayer;
        Assert.NotSame(before, p);
        Assert.Equal(1234, (int)p.gold);
        Assert.Equal(56, (int)p.diamondNum);
        Assert.Equal((int)before.accountId, (int)p.accountId);
        Assert.Equal(new[] { WeaponType.SE01_BLAST_CANNON, WeaponType.SE02_TWO_CANNON }, p.weaponListAttirb.Keys.OrderBy(w => w));
        Assert.Contains("\"LV 4\"", Game.Run("show \"UI Root/UI_Main/levelObj\""));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ASaveFromAnotherChannelIsRefusedAndANewPlayerStarts()
    {
        PlayAndQuit();                                           // saved with no channel
        string log = "";
        try
        {
            Restart(dir =>
            {
                File.Copy(Path.Combine(dir, Save), Path.Combine(dir, Save + "B"));   // put where channel B's save goes
                Engine.LogHandler = (type, line) => log += line + "\n";
                GameObject.Find("GlobalObj").SendMessage("OnGetChannelCallback", "B");   // this box is channel B
            });
            Game.Run("wait 1");
            Player p = Global.Instance.newPlayer;
            Assert.Contains("Player Load, invalid saved data.", log);
            Assert.Equal(1000, (int)p.gold);                     // a new player's start
            Assert.Equal(0, (int)p.accountId);
            Assert.Equal(1, (int)p.level);
        }
        finally
        {
            Platform.ChannelIdentify = null;                     // no channel, as off a device
            Player.CurrentChannelName = null;
        }
    }

    [Fact]
    public void ASaveHoldingAnotherTypeIsNotBuiltAndANewPlayerStarts()
    {
        PlayAndQuit();
        string log = "";
        Restart(dir =>
        {
            using (var file = File.Create(Path.Combine(dir, Save)))
                Player.bf.Serialize(file, new Version(1, 2));    // the save file replaced by another object
            Engine.LogHandler = (type, line) => log += line + "\n";
        });
        Game.Run("wait 1");
        Assert.Contains("Not a type of the save: System.Version", log);
        Assert.Equal(1000, (int)Global.Instance.newPlayer.gold);
    }
}
