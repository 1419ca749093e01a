using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 常规炮武器灯光特效
/// </summary>
public partial class Cannon_01Effect : MonoBehaviour
{
    public float breathSpeed;
    public List<UISprite> lightSprites;

    public Cannon_01Effect()
    {
        lightSprites = new List<UISprite>();
        breathSpeed = 1;
    }

    void Start()
    {
    }

    /// <summary>
    /// Started on every enable. Disabling the object stops the coroutine, so only one runs at a
    /// time.
    /// </summary>
    void StartBreathLight()
    {
        StartCoroutine(BreathLight());
    }

    IEnumerator BreathLight()
    {
        // Waits one frame so the sprite list is filled before the first pass.
        yield return new WaitForEndOfFrame();
        while (true)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            for (int i = 0; i < lightSprites.Count; i++)
            {
                // Fades the sprites one at a time. A bright sprite dims, and any other goes up to
                // 0.99 and back down. A pass covers 0.98 of the value at breathSpeed per second, so
                // with breathSpeed = 1 a full pulse takes about 2 s. With breathSpeed at zero or below,
                // the inner loop never ends.
                if (lightSprites[i].alpha > 0.99f)
                {
                    while (lightSprites[i].alpha > 0.01f)
                    {
                        lightSprites[i].alpha -= Time.deltaTime * breathSpeed;
                        yield return new WaitForSeconds(Time.deltaTime);
                    }
                }
                else
                {
                    while (lightSprites[i].alpha < 0.99f)
                    {
                        lightSprites[i].alpha += Time.deltaTime * breathSpeed;
                        yield return new WaitForSeconds(Time.deltaTime);
                    }

                    while (lightSprites[i].alpha > 0.01f)
                    {
                        lightSprites[i].alpha -= Time.deltaTime * breathSpeed;
                        yield return new WaitForSeconds(Time.deltaTime);
                    }
                }
            }
        }
    }

    void Update()
    {
    }

    void OnEnable()
    {
        StartBreathLight();
    }
}
