/*
 * Draws a press ripple on a button. On pointer down, a circle image jumps to the touch point, then
 * grows to full scale while fading out over half a second. All tweens use unscaled time, so the
 * ripple also plays while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(Button))]
public class UIButtonAndroidNativeAnimation : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private Color _pressedColor;

    [SerializeField]
    private Image _circleImage;
    private RectTransform _circleRectTransform;

    private Button _button;

    private float _animationDuration = 0.5f;


    private void Awake()
    {
        _button = GetComponent<Button>();
        _circleRectTransform = _circleImage.GetComponent<RectTransform>();
    }

    private void Start()
    {
        // Zero-duration tweens place the circle at anchored position zero with scale 0, and give
        // it the pressed colour before any press.
        _circleRectTransform.DOAnchorPos(Vector2.zero, 0).SetUpdate(true);
        _circleRectTransform.DOScale(0.0f, 0.0f).SetUpdate(true);
        _circleImage.color = _pressedColor;
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        if (!_button.interactable)
        {
            return;
        }

        Vector2 localPoint;

        // A null camera fits a Screen Space Overlay canvas; localPoint receives the touch in the
        // button's local space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_button.GetComponent<RectTransform>(), eventData.position, null, out localPoint);

        _circleRectTransform.DOAnchorPos(localPoint, 0).SetUpdate(true);
        _circleRectTransform.DOScale(0.0f, 0.0f).SetUpdate(true);

        // Only alpha changes here and in the fade below; the RGB of the pressed colour is kept.
        _circleImage.DOColor(new Color(_circleImage.color.r, _circleImage.color.g, _circleImage.color.b, 1.0f), 0).SetUpdate(true);

        _circleRectTransform.DOScale(1.0f, _animationDuration).SetUpdate(true);
        _circleImage.DOColor(new Color(_circleImage.color.r, _circleImage.color.g, _circleImage.color.b, 0.0f), _animationDuration).SetUpdate(true);
    }
}
