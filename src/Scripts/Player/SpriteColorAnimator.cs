/*
 * Flashes a SpriteRenderer to a chosen colour and back using DOTween colour tweens driven by a
 * coroutine. Each cycle tweens to the animation colour, then back to the colour captured in Awake,
 * then waits before the next cycle. The flash either runs once or repeats while _repeat stays
 * true. _animateOnPause switches both the waits and the tweens to unscaled time.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteColorAnimator : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;
    /// <summary>
    /// Captured once in Awake, so every cycle returns to the colour the sprite had when the
    /// component woke.
    /// </summary>
    private Color _sourceColor;

    //Animation
    [SerializeField] private Color _animationColor = ColorExtension.Red;
    [SerializeField] private Ease _ease = Ease.OutCubic;
    [Range(0, 20)]
    [SerializeField] private float _startDelay = .5f;
    [SerializeField] private float _duration = .2f;
    /// <summary>
    /// Pause after each flash. With the defaults one cycle lasts 0.2 × 2 + 1 = 1.4 seconds.
    /// </summary>
    [SerializeField] private float _nextAnimationDelay = 1f;
    [SerializeField] private bool _repeat = true;

    [SerializeField] private bool _animateOnStart = false;
    /// <summary>
    /// When true, waits use real time and SetUpdate(true) makes the tweens ignore Time.timeScale.
    /// </summary>
    [SerializeField] private bool _animateOnPause = false;
    private bool _animating = false;

    private Coroutine _animationCoroutine;

    private void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _sourceColor = _spriteRenderer.color;
    }
    private void Start()
    {
        if (_animateOnStart)
        {
            StartAnimation();
        }
    }

    /// <summary>
    /// Unity stops coroutines on disable, so the flag is cleared to let StartAnimation run again.
    /// </summary>
    private void OnDisable()
    {
        _animating = false;
    }

    [DisableInEditorMode]
    [Button("Start Animation")]
    public void StartAnimation()
    {
        // Ignores calls while a cycle is running, so repeated triggers don't stack coroutines.
        if (_animating) return;

        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }

    [DisableInEditorMode]
    [Button("Stop Animation")]
    public void StopAnimation()
    {
        // Stops only the coroutine. Tweens already started still finish.
        if (_animationCoroutine == null) return;

        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    /// <summary>
    /// Stop Repeating After The Current Animation Cycle
    /// </summary>
    public void StopRepeating()
    {
        _repeat = false;
    }

    public void SetAnimationColour(Color newAnimationColor)
    {
        _animationColor = newAnimationColor;
    }

    /// <summary>
    /// Runs the start delay, an optional single cycle, the repeat loop, and then StopAnimation to
    /// clear _animating.
    /// </summary>
    private IEnumerator Animation()
    {
        //Start Delay
        if (_animateOnPause)
        {
            // Real-time wait so the delay still passes while the game is paused.
            yield return new WaitForSecondsRealtime(_startDelay);
        }
        else
        {
            yield return new WaitForSeconds(_startDelay);
        }

        if (!_repeat)
        {
            _spriteRenderer
                .DOColor(_animationColor, _duration)
                .SetEase(_ease)
                .SetUpdate(_animateOnPause);

            // Delayed by one duration so the return tween starts as the first one ends.
            _spriteRenderer
                .DOColor(_sourceColor, _duration)
                .SetDelay(_duration)
                .SetEase(_ease)
                .SetUpdate(_animateOnPause);

            //Animation Duration
            if (_animateOnPause)
            {
                // Waits for both tweens plus the gap before moving on.
                yield return new WaitForSecondsRealtime(_duration * 2 + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
            }
        }

        //Repeat Animation
        while (_repeat)
        {
            //Animation
            _spriteRenderer
                .DOColor(_animationColor, _duration)
                .SetEase(_ease)
                .SetUpdate(_animateOnPause);

            // Same pairing as the single cycle. StopRepeating takes effect only after the current
            // wait ends.
            _spriteRenderer
                .DOColor(_sourceColor, _duration)
                .SetDelay(_duration)
                .SetEase(_ease)
                .SetUpdate(_animateOnPause);

            //Animation Duration
            if (_animateOnPause)
            {
                yield return new WaitForSecondsRealtime(_duration * 2 + _nextAnimationDelay);
            }
            else
            {
                yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
            }
        }

        // Reached only once _repeat is false. It clears _animating so a later StartAnimation
        // works.
        StopAnimation();
    }
}
