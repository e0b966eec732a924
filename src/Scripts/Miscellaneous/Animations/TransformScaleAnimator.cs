/*
 * Pulses its transform's local scale to a target and back in a DOTween loop driven by a coroutine.
 * The scale at Awake is kept as the rest scale. Each cycle tweens to _animationScale, tweens back
 * after one _duration, and waits for both tweens plus _nextAnimationDelay. _animating stops
 * StartAnimation from running a second coroutine, and _animateOnPause moves the waits and tweens
 * to unscaled time.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformScaleAnimator : MonoBehaviour
{
    private Transform transform;

    /// <summary>
    /// Rest scale, read once in Awake and not refreshed by StartAnimation, so scale changes made
    /// later are undone by the return tween.
    /// </summary>
    private Vector3 _sourceScale;

    [SerializeField]
    private bool _animateOnStart = false;

    [SerializeField]
    private bool _animateOnPause = false;

    private bool _animating = false;

    private Coroutine _animationCoroutine = null;

    /// <summary>
    /// Absolute target x and y, not a multiplier; z stays at the rest scale's z.
    /// </summary>
    [SerializeField]
    private Vector2 _animationScale = Vector2.one;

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

        _sourceScale = transform.localScale;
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
        // Tweens already queued keep running after the coroutine stops, so the object still
        // returns to its rest scale.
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
            // Example: rest (2, 2, 1) and target (1.2, 1.2) tween to (1.2, 1.2, 1), then back to
            // (2, 2, 1) after one _duration.
            transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration).SetEase(_ease).SetUpdate(_animateOnPause);
            transform.DOScale(_sourceScale, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);

            if (_animateOnPause)
            {
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        while (_repeat)
        {
            transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration).SetEase(_ease).SetUpdate(_animateOnPause);
            transform.DOScale(_sourceScale, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);

            if (_animateOnPause)
            {
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        // Only reached when _repeat is false; it resets _animating for the next StartAnimation.
        StopAnimation();
    }
}
