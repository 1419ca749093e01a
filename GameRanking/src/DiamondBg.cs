using UnityEngine;

/// <summary>
/// The diamond counter's background on the main screen (UI_Main.diamondBg): rewards that Fly
/// sends to the diamonds land on its anchor, and it plays its effect as each one arrives.
/// </summary>
public class DiamondBg : MonoBehaviour
{
    public Transform anchor;
    public ParticleSystem effect;

    public void ShowEffect()
    {
        effect.Play();
    }
}
