/*
 * Plays a pooled label's exit animation and then returns it to the pool. Awake caches the
 * RectTransform and text, so it must run before StartAnimationAndPool, which builds one DOTween
 * sequence: for PositionToUp, a relative rise of _distance in anchored Y, joined with a fade to
 * zero alpha over _duration. On completion, ReturnToPool gives the object to PoolController's Text
 * pool.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UITextMiscAnimateAndPool : MonoBehaviour
{
    public enum AnimationType { PositionToUp }

    [SerializeField] private float _duration = 1f;
    [SerializeField] private float _distance = 100f;

    private RectTransform _rectTransform;
    private TextMeshProUGUI _text;
    private Sequence _animationSequence;

    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _text = GetComponent<TextMeshProUGUI>();
    }

    public void StartAnimationAndPool(AnimationType animationType)
    {
        _animationSequence = DOTween.Sequence();

        if (animationType == AnimationType.PositionToUp)
        {
            _animationSequence.Append(_rectTransform.DOAnchorPosY(_distance, _duration).SetRelative());
        }

        _animationSequence.Join(_text.DOFade(0, _duration));
        _animationSequence.OnComplete(ReturnToPool);
    }

    public void StopAnimation()
    {
        // Kill does not complete the sequence, so OnComplete never fires and a stopped label is
        // not returned to the pool by this path.
        _animationSequence.Kill();
    }

    private void ReturnToPool()
    {
        PoolController.Instance.ReturnPooledObject(PoolController.PoolType.Text, gameObject);
    }
}
