/*
 * Widens this object's X scale once at start when the screen is wider than 16:9; narrower screens
 * leave the scale unchanged.
 */
using UnityEngine;

public class SceneAutoAdjustSize : MonoBehaviour {
    private void AdjustSize() {
        float ratio = (float)Screen.width / (float)Screen.height;
        if (ratio > 1920f / 1080f) {
            // For example, 2560x1080 gives 2.370 / 1.778 ≈ 1.333.
            float newRatio = ratio / (1920f / 1080f);
            gameObject.transform.localScale = new Vector3(newRatio, 1f, 1f);
        }
    }

    void Start () {
        AdjustSize ();
    }

}
