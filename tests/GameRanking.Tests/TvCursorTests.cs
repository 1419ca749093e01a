using UnityEngine;
using Xunit;

// The TV remote's cursor (UI_Input_TV on the UI camera): the menu key or 1 shows it, the arrows move it to the
// next control their rays find (else 30 pixels), Return clicks what is under it.
[Collection("Engine")]
public class TvCursorTests
{
    [Fact]
    public void TheCursorWalksTheSettingsAndClicksTheExitButton()
    {
        Game.Play();
        var tv = GameObject.Find("UI Root/Camera").GetComponent<UI_Input_TV>();
        var cam = tv.GetComponent<Camera>();
        Game.Run("key Alpha1", "key RightArrow", "wait 1");
        Assert.True(tv.m_Cursor.activeSelf);
        Assert.Equal(670f, cam.WorldToScreenPoint(tv.m_Cursor.transform.position).x, 1);   // nothing there: a free step

        Game.Run("key Escape", "key DownArrow", "wait 1");
        var exit = UI_Setting.instance.btn_ExitGame;
        Assert.Equal(exit.transform.position, tv.m_Cursor.transform.position);
        Assert.Equal(UIButtonColor.State.Hover, exit.state);
        Game.Run("key Return");
        Assert.True(UIMessageBox.instance.IsOpenWindow);                                  // "back to the title?"

        Game.Run("key DownArrow", "wait 1");
        Assert.Equal(UIMessageBox.instance.GoldButtonLeft.transform.position, tv.m_Cursor.transform.position);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
