/*
 * Slides or scales the first child of a UI panel into and out of view, and parents a shared
 * dimming background behind it. Awake finds the UIController, takes its background object with
 * that object's Image and Button, and caches the child's RectTransform. The display, hide and
 * background methods drive DOTween tweens with SetUpdate(true), so they run even while
 * Time.timeScale is zero. The inspector buttons place the child directly without tweens, so panels
 * can be arranged in edit mode.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class UIAnimator : MonoBehaviour
{
    private UIController _uiController;
    [SerializeField] private DisplayAnimationType _displayAnimation = DisplayAnimationType.TopToCenter;
    [SerializeField] private HideAnimationType _hideAnimation = HideAnimationType.CenterToTop;
    /// <summary>
    /// Comes from UIController.UIBackgroundGO, so every UIAnimator moves the same background;
    /// whichever panel last called DisplayBackgroundAnimation is its parent.
    /// </summary>
    private RectTransform _backgroundRectTransform;
    private RectTransform _uiRectTransform;
    [SerializeField] private Ease _displayEase = Ease.OutBack;
    [SerializeField] private Ease _hideEase = Ease.OutBack;
    /// <summary>
    /// Durations are in seconds; a value of 0 turns the transition into an instant jump.
    /// </summary>
    [Range(0f, 0.14f)]
    [SerializeField] private float _displayDuration = 0.14f;
    [Range(0f, 0.09f)]
    [SerializeField] private float _hideDuration = 0.09f;
    private Image _backgroundImage;
    private Button _backgroundButton;

    enum DisplayAnimationType {TopToCenter, RightToCenter, BottomToCenter, LeftToCenter, ScaleSmallToNormalAtCenter, ScaleBigToNormalAtCenter}
    enum HideAnimationType {CenterToTop, CenterToRight, CenterToBottom, CenterToLeft, ScaleNormalToSmallAtCenter, ScaleNormalToBigAtCenter}

    #region Start
    private void Awake() {
        _uiController = FindObjectOfType<UIController>();
        _backgroundRectTransform = _uiController.UIBackgroundGO.GetComponent<RectTransform>();
        _backgroundImage = _backgroundRectTransform.GetComponent<Image>();
        _backgroundButton = _backgroundRectTransform.GetComponent<Button>();
        // The animated content must be child 0 of this object; the panel root itself is never
        // moved.
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();
    }

    private void Start() {
    }
    #endregion

    #region Display, Hide Animations
    public void DisplayAnimation() {
        // Reset first because the scale-based hides leave the child at zero scale, which would
        // keep a slide-in invisible.
        _uiRectTransform.localScale = Vector3Extension.one;
        if (_displayAnimation == DisplayAnimationType.TopToCenter) {
            // A zero-duration tween snaps the child 1000 units above its anchor, then the second
            // tween brings it back to the anchor; the ease on the snap has no visible effect.
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 1000), 0).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(Vector2.zero, _displayDuration).SetEase(_displayEase).SetUpdate(true);
        } else if (_displayAnimation == DisplayAnimationType.RightToCenter) {
            _uiRectTransform.DOAnchorPos3D(new Vector2(1000, 0), 0).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(Vector2.zero, _displayDuration).SetEase(_displayEase).SetUpdate(true);
        } else if (_displayAnimation == DisplayAnimationType.BottomToCenter) {
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, -1000), 0).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(Vector2.zero, _displayDuration).SetEase(_displayEase).SetUpdate(true);
        } else if (_displayAnimation == DisplayAnimationType.LeftToCenter) {
            _uiRectTransform.DOAnchorPos3D(new Vector2(-1000, 0), 0).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(Vector2.zero, _displayDuration).SetEase(_displayEase).SetUpdate(true);
        } else if (_displayAnimation == DisplayAnimationType.ScaleSmallToNormalAtCenter) {
            // Scale variants play at the anchor, so any slide offset left by an earlier hide is
            // cleared first.
            _uiRectTransform.anchoredPosition3D = Vector2.zero;
            _uiRectTransform.localScale = Vector3Extension.zero;
            _uiRectTransform.DOScale(Vector3Extension.one, _displayDuration).SetEase(_displayEase).SetUpdate(true);
        } else if (_displayAnimation == DisplayAnimationType.ScaleBigToNormalAtCenter) {
            _uiRectTransform.anchoredPosition3D = Vector2.zero;
            _uiRectTransform.localScale = new Vector3(2f, 2f, 1f);
            _uiRectTransform.DOScale(Vector3Extension.one, _displayDuration).SetEase(_displayEase).SetUpdate(true);
        }
    }
    /// <summary>
    /// Slide hides move the child 1000 units off its anchor and leave it there; each slide display
    /// sets its own start offset, so the direction of the previous hide does not matter.
    /// </summary>
    public void HideAnimation() {
        if (_hideAnimation == HideAnimationType.CenterToTop) {
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 1000), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        } else if (_hideAnimation == HideAnimationType.CenterToRight) {
            _uiRectTransform.DOAnchorPos3D(new Vector2(1000, 0), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        } else if (_hideAnimation == HideAnimationType.CenterToBottom) {
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, -1000), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        } else if (_hideAnimation == HideAnimationType.CenterToLeft) {
            _uiRectTransform.DOAnchorPos3D(new Vector2(-1000, 0), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        } else if (_hideAnimation == HideAnimationType.ScaleNormalToSmallAtCenter) {
            _uiRectTransform.DOScale(Vector3Extension.zero, _hideDuration).SetEase(_hideEase).SetUpdate(true);
        } else if (_hideAnimation == HideAnimationType.ScaleNormalToBigAtCenter) {
            // Grows to double size, then a zero-length tween delayed by the same duration drops
            // the scale to zero, so the panel does not stay on screen at 2x.
            _uiRectTransform.DOScale(new Vector3(2f, 2f, 1f), _hideDuration).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOScale(Vector3Extension.zero, 0).SetEase(_hideEase).SetDelay(_hideDuration).SetUpdate(true);
        }
    }
    public void DisplayBackgroundAnimation() {
        // Reparenting and moving to first sibling puts the background under this panel and draws
        // it behind the content, because earlier siblings render first.
        _backgroundRectTransform.SetParent(transform);
        _backgroundRectTransform.SetAsFirstSibling();
        _backgroundButton.interactable = true;
        _backgroundRectTransform.anchoredPosition = Vector2.zero;
        // Only alpha is tweened, to 0.8 over 0.1 seconds; the colour channels stay as set on the
        // Image.
        _backgroundImage.DOFade(0.8f, 0.1f).SetEase(Ease.Linear).SetUpdate(true);
    }
    public void HideBackgroundAnimation() {
        // The background is not faded out; it is moved 1000 units below its anchor and its button
        // is disabled.
        _backgroundButton.interactable = false;
        _backgroundRectTransform.anchoredPosition = new Vector2(0, -1000);
    }
    #endregion

    #region Display, Hide UI
    [DisableInPlayMode]
    [Button("Display UI and Hide Others", ButtonSizes.Small)]
    public void DisplayUIAndHideOthers() {
        // Finds the controller through the parents instead of using _uiController, which Awake
        // fills only at runtime.
        GetComponentInParent<UIController>().HideAllUI();
        DisplayUI();
    }

    [DisableInPlayMode]
    [Button("Display UI", ButtonSizes.Small)]
    public void DisplayUI() {
        // Fetched again because these buttons work in edit mode, where Awake has not cached the
        // child.
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();
        _uiRectTransform.anchoredPosition3D = Vector2.zero;
    }

    [DisableInPlayMode]
    [Button("Hide UI", ButtonSizes.Small)]
    public void HideUI() {
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();
        _uiRectTransform.anchoredPosition = new Vector2(0, -1000);
    }
    #endregion
}
