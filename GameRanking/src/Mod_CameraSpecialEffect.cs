using UnityEngine;

/// <summary>
/// Holds the materials of the camera's special effects; F4BulletSizeTest draws its debug circles
/// with F4BulletLine.
/// </summary>
public class Mod_CameraSpecialEffect : MonoBehaviour
{
    public Material F4BulletLine;

    static Mod_CameraSpecialEffect s_Instance;

    public static Mod_CameraSpecialEffect Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<Mod_CameraSpecialEffect>();
            }
            return s_Instance;
        }
    }
}
