/*
 * Flies one prop from PropData.sourcePos to PropData._end along a parabola lasting _speed seconds,
 * after first playing the Animator's "run" clip if there is one. When _destroyOrHide is set, its
 * scale pulses during the flight. On arrival it plays two sounds, then destroys gold props and
 * deactivates pooled ones.
 */
using UnityEngine;
using System.Collections;

public class PropMoveWay : MonoBehaviour
{
    public float _speed=1;
    public float _ratio=1;
    public SoundEffect _sound= SoundEffect.SE_GetGoldForEat;
    public SoundEffect _sound2 = SoundEffect.SE_AppearDiamond;
    public  AnimationClip _clip;
    public Animator _animator;
    public float _gravityX;
    public float _gravityY;
    Transform _transform;
    private void Awake()
    {
        _transform = transform;
    }
    public void MotionParabola(PropData propData)
    {
        StartCoroutine(ArcTraced(propData));
    }
    IEnumerator ArcTraced(PropData propData)
    {
        Vector3 startPosition = propData.sourcePos;
        if (_animator!=null)
        {
            _animator.SetTrigger("run");
            yield return new WaitForSeconds(_clip.length);
        }

        float currRatio = propData._ratio;
        float rotateAngle = propData._maxAngle;
        float times = 0;

        float targetToStartX = propData._end.position.x - startPosition.x;
        float targetToStartY = propData._end.position.y - startPosition.y;
        // The starting velocities are solved so the parabola reaches the target at t = _speed; for
        // example, a 4-unit rise with _gravityY 2 and _speed 1 gives vy = 5, and y(1) = 5 - 1 = 4.
        float vx = (targetToStartX + 0.5f * _gravityX * _speed * _speed * Mathf.Sign(targetToStartX)) / _speed;
        float vy = (targetToStartY + 0.5f * _gravityY * _speed * _speed) / _speed;

        while (true)
        {
            yield return new WaitForEndOfFrame();
            times = times + Time.deltaTime;
            _transform.position = startPosition + new Vector3(vx * times - 0.5f * _gravityX * times * times * Mathf.Sign(targetToStartX), vy * times - 0.5f * _gravityY * times * times, 0);
            if (propData._destroyOrHide == true)
            {
                // The scale rises along a sine to a peak of 1 + _ratio at _speed times _maxAngle
                // seconds, then falls back to 1 at _speed seconds, so _maxAngle acts as a fraction
                // between 0 and 1.
                if (times < _speed * rotateAngle)
                {
                    _transform.localScale = Vector3.one * propData._scale * (Mathf.Sin(times * Mathf.PI / 2 / (_speed * rotateAngle)) * currRatio + 1);
                }
                else
                {
                    _transform.localScale = Vector3.one * propData._scale * (Mathf.Sin((times - _speed * rotateAngle) * Mathf.PI / 2 / (_speed * (1 - rotateAngle)) + Mathf.PI / 2) * currRatio + 1);
                }
            }
            // The loop ends on the first frame after _speed seconds, without snapping the prop to
            // the target.
            if (times > _speed)
            {
                SoundManager.inst.PlaySound(_sound);
                SoundManager.inst.PlaySound(_sound2);
                break;
            }
        }

        if (propData._isGold == true)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
