using UnityEngine;

[DisallowMultipleComponent]
public class UIMission : MonoBehaviour
{
    /// <summary>
    /// Read-only access to the serialized coin animation settings.
    /// </summary>
    public PoolController.PoolType CoinPrefab => _coinPrefab;
    public Mission.CoinAnimationType CoinAnimationType => _coinAnimationType;
    public float AnimationDuration => _animationDuration;
    public RectTransform CoinRectTransform => _coinRectTransform;

    private UIController _uiController;
    private UIAnimator _uiAnimator;

    [SerializeField]
    private PoolController.PoolType _coinPrefab = PoolController.PoolType.Coin;
    [SerializeField]
    private Mission.CoinAnimationType _coinAnimationType;
    [SerializeField]
    private float _animationDuration = 0.4f;
    [SerializeField]
    private RectTransform _coinRectTransform;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Mission);

        UnityAnalyticsController.Instance.TriggerEvent("UIMission");

        Mission[] missions = GetComponentsInChildren<Mission>();

        // Child order must match the save array: child i reads MissionClaimedCounterArray[i]. The
        // first argument is true only for children past index (int)CurrentMissionType. For
        // example, with that value at 2, children 0 to 2 pass false. The array needs at least as
        // many entries as there are Mission children.
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].UpdateDisplay(i > (int)MissionController.Instance.CurrentMissionType, SaveGameController.Instance.SaveGameData.MissionClaimedCounterArray[i] == 1);
        }
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            _uiController.SetUIBackgroundToPreviousUI();
        }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }
}
