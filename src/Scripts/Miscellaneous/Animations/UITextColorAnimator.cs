/*
 * Flashes a TextMeshPro label to a highlight colour and back, once or in a loop, using DOTween
 * tweens driven by a coroutine. Awake captures the label's starting colour, and every flash
 * returns to it. StartAnimation launches the coroutine, with _animating preventing a second one
 * from starting. StopAnimation ends it at once, while StopRepeating lets it end after the current
 * cycle. With _animateOnPause set, both waits and tweens use unscaled time, so the flash keeps
 * running while Time.timeScale is zero.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(TextMeshProUGUI))]
public class UITextColorAnimator : MonoBehaviour
{
    private TextMeshProUGUI _text = null;
    private Color _sourceColor;

    [SerializeField] private bool _animateOnStart = false;
    [SerializeField] private bool _animateOnPause = false;
    private bool _animating = false;

    [SerializeField] private Color _animationColor = ColorExtension.Red;

    [SerializeField] private Ease _ease = Ease.OutCubic;

    [Range(0.5f, 20f)]
    [SerializeField] float _startDelay = 0.5f;
    [SerializeField] float _duration = 0.2f;
    [SerializeField] float _nextAnimationDelay = 1;

    [SerializeField] private bool _repeat = true;

    Coroutine _animationCoroutine = null;

    #region Start, Stop, Repeat
    void Awake() {
        _text = GetComponent<TextMeshProUGUI>();
        // Captured once, so a colour set on the label later by other code is replaced by this one
        // at the end of each flash.
        _sourceColor = _text.color;
    }
    void Start()
    {
        if (_animateOnStart) StartAnimation();
    }

    void OnDisable()
    {
        _animating = false;
    }

    [DisableInEditorMode]
    [Button("Start Animation", ButtonSizes.Small)]
    public void StartAnimation() {
        if (_animating) return;
        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }
    
    [DisableInEditorMode]
    [Button("Stop Animation", ButtonSizes.Small)]
    public void StopAnimation() {
        if (_animationCoroutine == null) return;
        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    public void StopRepeating() {
        _repeat = false;
    }
    #endregion

    /// <summary>
    /// Each cycle starts the tween to the highlight and a second tween, delayed by _duration, back
    /// to the source colour, then waits for both plus the gap; with 0.2 and 1 a cycle lasts 0.2 * 2
    /// + 1 = 1.4 seconds.
    /// </summary>
    IEnumerator Animation() {
        if (_animateOnPause) yield return new WaitForSecondsRealtime(_startDelay);
        else yield return new WaitForSeconds(_startDelay);
        
        // With _repeat off, exactly one flash plays and the loop below is skipped.
        if (!_repeat) {
            _text.DOColor(_animationColor, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
            _text.DOColor(_sourceColor, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);
            if (_animateOnPause) yield return new WaitForSecondsRealtime(_duration * 2 + _nextAnimationDelay);
            else yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
        // _repeat is checked only between cycles, so StopRepeating lets the current cycle and its
        // gap finish before the coroutine reaches StopAnimation.
        while(_repeat) {
            _text.DOColor(_animationColor, _duration).SetEase(_ease).SetUpdate(_animateOnPause);
            _text.DOColor(_sourceColor, _duration).SetEase(_ease).SetDelay(_duration).SetUpdate(_animateOnPause);
            if (_animateOnPause) yield return new WaitForSecondsRealtime(_duration * 2 + _nextAnimationDelay);
            else yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }

        StopAnimation();
    }
}
