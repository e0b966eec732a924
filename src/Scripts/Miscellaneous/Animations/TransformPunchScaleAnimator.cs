/*
 * Plays a DOTween punch-scale wobble on its transform, either once or on a repeating timer, from a
 * coroutine. StartAnimation launches Animation, which waits _startDelay, fires DOPunchScale, then
 * waits twice the duration plus _nextAnimationDelay before the next punch. _animating blocks a
 * second launch until StopAnimation or OnDisable clears it. StopRepeating lets the loop finish its
 * current wait and then exit through StopAnimation.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformPunchScaleAnimator : MonoBehaviour
{
    private Transform _transform;

    [SerializeField]
    private bool _animateOnStart = false;

    [SerializeField]
    private bool _animateOnPause = false;

    private bool _animating = false;

    private Coroutine _animationCoroutine = null;

    /// <summary>
    /// Size of the punch added to the scale; a punch tween settles back on the scale it started
    /// from.
    /// </summary>
    [SerializeField]
    private Vector3 _animationPunchScale = new Vector3(0.05f, 0.05f, 0.05f);

    /// <summary>
    /// Vibrato is the number of oscillations, and elasticity sets how far the bounce swings back
    /// past the start; Range only limits the inspector.
    /// </summary>
    [Range(5, 20)]
    [SerializeField]
    private int _animationVibrato = 8;

    [Range(0.0f, 1.0f)]
    [SerializeField]
    private float _animationElasticity = 1.0f;

    [SerializeField]
    private Ease _ease = Ease.OutSine;

    [Range(0.5f, 20.0f)]
    [SerializeField]
    private float _startDelay = 0.5f;

    [SerializeField]
    private float _duration = 0.5f;

    [SerializeField]
    private float _nextAnimationDelay = 1.0f;

    [SerializeField]
    private bool _repeat = true;

    private void Awake()
    {
        _transform = this.transform;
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
        // Tweens already started are not killed here, so a punch in progress plays to its end.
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
            _transform.DOPunchScale(_animationPunchScale, _duration, _animationVibrato, _animationElasticity).SetEase(_ease).SetUpdate(_animateOnPause);

            if (_animateOnPause)
            {
                // Example with the defaults: 0.5 * 2 + 1.0 = 2 seconds from one punch to the next,
                // although the punch itself lasts only 0.5.
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        while (_repeat)
        {
            _transform.DOPunchScale(_animationPunchScale, _duration, _animationVibrato, _animationElasticity).SetEase(_ease).SetUpdate(_animateOnPause);


            if (_animateOnPause)
            {
                yield return new WaitForSecondsRealtime((_duration * 2.0f) + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
            }
        }

        // Reached after the single run or after StopRepeating; it resets _animating so the
        // animator can be started again.
        StopAnimation();
    }
}
