/*
 * Moves its transform out to a target and back in a repeating DOTween cycle run from a coroutine.
 * StartAnimation records the current world position. The Animation coroutine then waits
 * _startDelay once, queues an outward DOMove and a return DOMove, and waits for both plus
 * _nextAnimationDelay before the next cycle. The _animating flag stops StartAnimation from
 * launching a second coroutine until StopAnimation or OnDisable clears it. With _animateOnPause,
 * the waits and tweens use unscaled time, so the motion continues while Time.timeScale is 0.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformPositionAnimator : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake from base.transform; this field hides the inherited transform property, so
    /// every use in this class reads the cache.
    /// </summary>
    private Transform transform;

    /// <summary>
    /// FromCurrentPosition adds _animationPosition as an offset to the recorded position;
    /// ToAnimationPosition uses it as an absolute world position.
    /// </summary>
    public enum PositionType
    {
        FromCurrentPosition,
        ToAnimationPosition
    }

    [SerializeField]
    private PositionType _positionType = PositionType.FromCurrentPosition;

    private Vector2 _sourcePosition;

    [SerializeField]
    private Vector2 _animationPosition;

    [SerializeField]
    private bool _animateOnStart = false;

    [SerializeField]
    private bool _animateOnPause = false;

    private bool _animating = false;

    private Coroutine _animationCoroutine = null;

    [SerializeField]
    private Ease _ease = Ease.OutSine;

    [Range(0.5f, 20.0f)]
    [SerializeField]
    private float _startDelay = 0.5f;

    [SerializeField]
    private float _duration = 0.2f;

    [SerializeField]
    private float _nextAnimationDelay = 1.0f;

    [SerializeField]
    private bool _repeat = true;

    private void Awake()
    {
        transform = base.transform;

        _sourcePosition = transform.position;
    }

    private void Start()
    {
        if (_animateOnStart)
        {
            StartAnimation();
        }
    }

    private void OnDisable()
    {
        _animating = false;
    }

    [DisableInEditorMode]
    [Button("Start Animation", ButtonSizes.Small)]
    public void StartAnimation()
    {
        if (_animating)
        {
            return;
        }

        // Re-read on every start so the return tween targets wherever the object sits now, not
        // where it was at Awake.
        _sourcePosition = transform.position;

        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }

    [DisableInEditorMode]
    [Button("Stop Animation", ButtonSizes.Small)]
    public void StopAnimation()
    {
        if (_animationCoroutine == null)
        {
            return;
        }

        StopCoroutine(_animationCoroutine);
        // Passing true completes the queued tweens at once instead of leaving the object partway
        // along its path.
        transform.DOKill(true);
        _animating = false;
    }

    private IEnumerator Animation()
    {
        if (_animateOnPause)
        {
            yield return new WaitForSecondsRealtime(_startDelay);
        }
        else
        {
            yield return new WaitForSeconds(_startDelay);
        }

        if (!_repeat)
        {
            if (this._positionType == PositionType.FromCurrentPosition)
            {
                // Example: recorded (3, 4) with offset (1, -2) gives a target of (4, 2); because
                // both targets are Vector2, their z becomes 0 when passed to DOMove.
                Vector2 positionOffsetFromCurrentPosition = _sourcePosition;
                positionOffsetFromCurrentPosition.x += _animationPosition.x;
                positionOffsetFromCurrentPosition.y += _animationPosition.y;
                transform.DOMove(positionOffsetFromCurrentPosition, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
                // SetDelay(_duration) starts the return tween exactly when the outward tween ends,
                // so both can be queued in the same frame without overlapping.
                transform.DOMove(_sourcePosition, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);
            }
            else if (this._positionType == PositionType.ToAnimationPosition)
            {
                transform.DOMove(_animationPosition, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
                transform.DOMove(_sourcePosition, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);
            }

            if (_animateOnPause)
            {
                // One cycle lasts two tween durations plus the pause; with the defaults that is
                // 0.2 * 2 + 1.0 = 1.4 seconds.
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        while (_repeat)
        {
            if (this._positionType == PositionType.FromCurrentPosition)
            {
                Vector2 positionOffsetFromCurrentPosition = _sourcePosition;
                positionOffsetFromCurrentPosition.x += _animationPosition.x;
                positionOffsetFromCurrentPosition.y += _animationPosition.y;
                transform.DOMove(positionOffsetFromCurrentPosition, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
                transform.DOMove(_sourcePosition, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);
            }
            else if (this._positionType == PositionType.ToAnimationPosition)
            {
                transform.DOMove(_animationPosition, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
                transform.DOMove(_sourcePosition, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);
            }

            if (_animateOnPause)
            {
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        // Reached only when _repeat is false, after the single run; it clears _animating so
        // StartAnimation can run again.
        StopAnimation();
    }
}
