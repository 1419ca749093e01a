/*
 * On click, plays the configured sound and a one-shot UI particle effect at the button's world
 * position. OnClick is virtual so subclasses can override it.
 */
using UnityEngine;

public class UIBtnEffect : MonoBehaviour
{

    public SoundEffect soundEffect;
    public UIEffectType effectType = UIEffectType.UI_ButtonClickA;

    public virtual void OnClick()
    {
        SoundManager.inst.PlaySound(soundEffect);

        Vector3 point = this.transform.position;

        ParticleForUI.instance.UIPlayEffectOnce(effectType, point, 1);
    }
}
