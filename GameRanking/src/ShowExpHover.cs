/*
 * While toggled on, shows the player's experience as "exp/needed", refreshed every frame from the
 * level-up table. Turning it off clears the label.
 */
using UnityEngine;

public partial class ShowExpHover : MonoBehaviour
{
    public UILabel mLabel;
    private bool mIsShow;

    public void ShowExp()
    {
        mIsShow = true;
    }

    public void DontShowExp()
    {
        mIsShow = false;
        // The label is cleared here because Update stops writing to it once hidden.
        mLabel.text = string.Empty;
    }

    private void ShowLevelAndExp()
    {
        if (mIsShow)
        {
            LevelUpData levelUp = DataManager.Instance.GetLevelUp(Global.Instance.newPlayer.level);
            mLabel.text = Global.Instance.newPlayer.exp + "/" + levelUp.upgradeExp;
        }

    }

    void Update()
    {
        ShowLevelAndExp();
    }
}
