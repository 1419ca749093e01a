/*
 * Plays the configured sound effect whenever the UI sends a click.
 */
using UnityEngine;

public class UIBtnSound : MonoBehaviour {

    public SoundEffect soundEffect;

    public virtual void OnClick()
    {
        SoundManager.inst.PlaySound(soundEffect);
    }
}
