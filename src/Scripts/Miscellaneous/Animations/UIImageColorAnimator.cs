/*
 * Flashes an Image to _animationColor and back to the colour it had at Awake, either once or on a
 * timer, using DOTween from a coroutine. The coroutine waits _startDelay only before the first
 * flash. Each cycle then queues the outward and return colour tweens and waits for both plus
 * _nextAnimationDelay. _animating prevents a second coroutine; StopRepeating lets the loop end
 * after its current wait, after which StopAnimation clears the flag.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class UIImageColorAnimator : MonoBehaviour
{
    private Image _image;

    /// <summary>
    /// Colour that every return tween goes back to; captured once in Awake, so later colour changes
    /// are undone.
    /// </summary>
    private Color _sourceColor;

    [SerializeField]
    private bool _animateOnStart = false;

    [SerializeField]
    private bool _animateOnPause = false;

    private bool _animating = false;

    private Coroutine _animationCoroutine = null;

    [SerializeField]
    private Color _animationColor = ColorExtension.Red;

    [SerializeField]
    private Ease _ease = Ease.OutCubic;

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
        _image = GetComponent<Image>();

        _sourceColor = _image.color;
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
        // Stopping the coroutine leaves queued colour tweens running, so the Image still ends on
        // its source colour.
        _animating = false;
    }

    public void StopRepeating()
    {
        _repeat = false;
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
            _image.DOColor(_animationColor, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
            // Delayed by one _duration so it begins when the tween to _animationColor finishes;
            // both tweens cover full RGBA, including alpha.
            _image.DOColor(_sourceColor, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);

            if (_animateOnPause)
            {
                // Example with the defaults: 0.2 * 2 + 1.0 = 1.4 seconds between flashes.
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        while (_repeat)
        {
            _image.DOColor(_animationColor, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
            _image.DOColor(_sourceColor, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);

            if (_animateOnPause)
            {
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        // Reached after the single run or after StopRepeating; it clears _animating so
        // StartAnimation works again.
        StopAnimation();
    }
}
