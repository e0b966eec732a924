/*
 * Drives one row of a mission list: it shows the mission's locked, claimed, incomplete or complete
 * state and pays out its reward when tapped. The row's sibling index picks its entry in the
 * mission data, the save data's claimed array and the current mission type. UpdateDisplay only
 * sets visuals. ClaimReward checks a chain of guards, then marks the mission claimed, adds coins,
 * freezes scrolling and starts pooled coin tweens and a text count. A delayed
 * UpdateMissionAsClaimed then restores scrolling, returns coins to the pool and re-enables UI
 * hiding. Start must run before either public method, because it looks up the controllers they
 * use.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class Mission : MonoBehaviour
{
    /// <summary>
    /// Chooses how a coin reward is animated; OnlyText spawns no pooled coins and only animates the
    /// reward number.
    /// </summary>
    public enum CoinAnimationType { SlideToCoinIcon, RisingCoin, OnlyText }

    private UIController _uiController;
    private UIViewCoin _uiViewCoin;

    [SerializeField] private TextMeshProUGUI _contentText;
    [SerializeField] private TextMeshProUGUI _counterText;
    [SerializeField] private GameObject _lockedBackgroundGameObject;
    [SerializeField] private GameObject _lockedImageGameObject;
    [SerializeField] private GameObject _lockedInfoTextGameObject;
    [SerializeField] private Button _missionButton;
    [SerializeField] private GameObject _rewardContainerGameObject;
    [SerializeField] private GameObject _tapToClaimTextGameObject;
    [SerializeField] private TextMeshProUGUI _incompleteText;
    [SerializeField] private GameObject _claimedTextGameObject;

    [SerializeField] private TextMeshProUGUI _coinRewardText;
    [SerializeField] private RectTransform _coinRectTransform;

    private PoolController.PoolType _coinPrefab;
    private CoinAnimationType _coinAnimationType;
    private RectTransform _coinRewardParentRectTransform;
    private UIMission _uiMission;

    private ScrollRect _missionScrollRect;
    /// <summary>
    /// Replaced in Start by the UIMission setting, and overwritten again by each OnlyText claim, so
    /// later claims on this row reuse that last value.
    /// </summary>
    private float _animationDuration = 0.4f;
    /// <summary>
    /// Sibling position of this row, cast straight to MissionController.MissionType, so child order
    /// must match the enum order.
    /// </summary>
    private int _index;
    private TransformScaleAnimator _uiRectTransformScaleAnimator;
    /// <summary>
    /// Kept so a new tap can tell whether the hint animation is still running.
    /// </summary>
    private Sequence _incompleteTextAnimationSequence;

    /// <summary>
    /// The row only reacts to taps while its pivot lies between these two markers, so
    /// half-scrolled-off rows ignore input.
    /// </summary>
    [TitleAttribute("Scroll Rect Boundaries")]
    [SerializeField] private RectTransform _topBoundary;
    [SerializeField] private RectTransform _bottomBoundary;
    private RectTransform _rectTransform;

    private void Awake()
    {
        // Read once here; reordering siblings at runtime would not update it.
        _index = transform.GetSiblingIndex();
        _rectTransform = GetComponent<RectTransform>();
        // This object's active state doubles as the locked flag checked in ClaimReward.
        _lockedBackgroundGameObject.SetActive(false);
    }

    private void Start()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiRectTransformScaleAnimator = _tapToClaimTextGameObject.GetComponent<TransformScaleAnimator>();
        _tapToClaimTextGameObject.SetActive(false);

        // Spawned coins are reparented under the UIMission object, so they draw outside the
        // scrolling content.
        _coinRewardParentRectTransform = FindObjectOfType<UIMission>().GetComponent<RectTransform>();
        _uiMission = FindObjectOfType<UIMission>();

        _coinPrefab = _uiMission.CoinPrefab;
        _coinAnimationType = _uiMission.CoinAnimationType;
        _animationDuration = _uiMission.AnimationDuration;

        // Expects the row to sit two levels below the ScrollRect, such as row → content → scroll
        // view.
        _missionScrollRect = transform.parent.parent.GetComponent<ScrollRect>();
    }

    public void UpdateDisplay(bool isLocked, bool isClaimed)
    {
        // Reads the live counters from the mission asset for this row's mission type.
        var data = AssetController.Instance.MissionAsset.MissionDictionary[(MissionController.MissionType)_index];

        _contentText.text = data.Content;
        _counterText.text = data.CurrentCounter + "/" + data.MaxCounter;

        // Stopped first so the "tap to claim" pulse keeps running only when the complete branch
        // restarts it.
        _uiRectTransformScaleAnimator.StopAnimation();

        // Set Locked Visuals
        if (isLocked)
        {
            _lockedBackgroundGameObject.SetActive(true);

            // The mission right after the current one shows info text instead of the lock image.
            // For example, with current type 2, row 3 shows the text and rows 4 and up show the
            // lock.
            if ((int)MissionController.Instance.CurrentMissionType == _index - 1)
            {
                _lockedImageGameObject.SetActive(false);
                _lockedInfoTextGameObject.SetActive(true);
            }
            else
            {
                _lockedImageGameObject.SetActive(true);
                _lockedInfoTextGameObject.SetActive(false);
            }

            _missionButton.enabled = false;
            _rewardContainerGameObject.SetActive(true);
            _tapToClaimTextGameObject.SetActive(false);
            _claimedTextGameObject.SetActive(false);
            // Locked rows return early, so the reward amount text is not refreshed for them.
            return;
        }
        else
        {
            _lockedBackgroundGameObject.SetActive(false);
        }

        // Set Claimed Visuals
        if (isClaimed)
        {
            _missionButton.enabled = false;
            _rewardContainerGameObject.SetActive(false);
            _tapToClaimTextGameObject.SetActive(false);
            _claimedTextGameObject.SetActive(true);
            return;
        }

        // Set Incomplete Visuals
        if (data.CurrentCounter < data.MaxCounter)
        {
            // The button stays enabled while incomplete, so a tap reaches ClaimReward and plays
            // the "incomplete" hint instead of paying out.
            _missionButton.enabled = true;
            _tapToClaimTextGameObject.SetActive(false);
        }
        // Set Complete Visuals
        else
        {
            _missionButton.enabled = true;
            _tapToClaimTextGameObject.SetActive(true);
            // Complete but unclaimed rows show the pulsing "tap to claim" label.
            _uiRectTransformScaleAnimator.StartAnimation();
        }
        _rewardContainerGameObject.SetActive(true);
        _claimedTextGameObject.SetActive(false);

        // Set Reward Value
        if (data.RewardType == MissionData.MissionRewardType.Coin)
        {
            // During an OnlyText claim, CoinCountToTarget later overwrites this same label.
            _coinRewardText.text = data.RewardAmount.ToString();
        }
        else if (data.RewardType == MissionData.MissionRewardType.Item)
        {
        }
    }

    public void ClaimReward()
    {
        // Guard chain: locked rows, claimed rows, a claim still in progress, rows outside the
        // visible band and missions beyond the current one each return without effect.
        if (_lockedBackgroundGameObject.activeInHierarchy)
        {
            return;
        }

        // A value of 1 in the save array marks this mission as already claimed.
        if (SaveGameController.Instance.SaveGameData.MissionClaimedCounterArray[_index] == 1)
        {
            return;
        }

        // UIHideEnabled acts as a busy lock here: it is cleared below and only set again in
        // UpdateMissionAsClaimed.
        if (!_uiController.UIHideEnabled)
        {
            return;
        }

        if (_rectTransform.position.y > _topBoundary.position.y || _rectTransform.position.y < _bottomBoundary.position.y)
        {
            return;
        }

        int currentMissionType = (int)SaveGameController.Instance.SaveGameData.CurrentMissionType;

        // Missions with a higher index than the saved current mission cannot be claimed, even if
        // their counter is full.
        if (currentMissionType < _index)
        {
            return;
        }

        var data = AssetController.Instance.MissionAsset.MissionDictionary[(MissionController.MissionType)_index];

        if (data.CurrentCounter < data.MaxCounter)
        {
            // An incomplete mission only plays the hint; nothing is saved.
            AnimateIncompleteText();
            return;
        }

        _uiController.DisableUIHide();

        // Marked claimed before the animation starts, so a repeated tap is rejected by the earlier
        // check.
        SaveGameController.Instance.SaveGameData.MissionClaimedCounterArray[_index] = 1;

        if (data.RewardType == MissionData.MissionRewardType.Coin)
        {
            // Scrolling is frozen so the row does not move away from the coins flying out of it;
            // UpdateMissionAsClaimed turns it back on.
            _missionScrollRect.enabled = false;

            // Coins are credited at once, before any animation, and saved at the end of this
            // method.
            SaveGameController.Instance.SaveGameData.Coin += data.RewardAmount;

            AnimateCoinReward(data.RewardAmount, _animationDuration);

            _uiViewCoin.UpdateCoinText(_animationDuration);

            // The slide and rise animations schedule UpdateMissionAsClaimed themselves; the
            // OnlyText branch must schedule it here.
            if (_coinAnimationType != CoinAnimationType.OnlyText)
            {
                StartCoroutine(CoinCountToTarget(data.RewardAmount, _animationDuration));
            }
            else
            {
                var rewardAmount = data.RewardAmount;

                // Duration grows with the reward: 10 gives 0.6 + 0.1 = 0.7s, 20 gives 0.8s, 60
                // gives 0.8 + 40/400 = 0.9s, and 100 or more gives 1s. The ranges meet almost
                // without a jump at 20 and 100.
                if (rewardAmount > 20 && rewardAmount < 100)
                {
                    _animationDuration = 0.8f + ((rewardAmount - 20f) / 400f);
                }
                else if (rewardAmount >= 100)
                {
                    _animationDuration = 1f;
                }
                else
                {
                    _animationDuration = 0.6f + (float)rewardAmount / 100;
                }

                StartCoroutine(CoinCountToTarget(rewardAmount, _animationDuration));
                // The claimed visuals appear once the text count has run for the same duration.
                Invoke("UpdateMissionAsClaimed", _animationDuration);
            }
        }
        else if (data.RewardType == MissionData.MissionRewardType.Item)
        {
        }

        SaveGameController.Instance.SaveGame();
    }

    public void AnimateIncompleteText()
    {
        if (_rectTransform.position.y > _topBoundary.position.y || _rectTransform.position.y < _bottomBoundary.position.y)
        {
            return;
        }

        // Taps during a running hint are ignored instead of restarting it.
        if (_incompleteTextAnimationSequence != null && _incompleteTextAnimationSequence.IsPlaying())
        {
            return;
        }

        _incompleteTextAnimationSequence.Kill();

        _incompleteTextAnimationSequence = DOTween.Sequence();
        // The near-instant fade and scale reset the label, then it fades in while growing 5%,
        // holds 0.4s and fades out while shrinking, about 0.92s in total.
        _incompleteTextAnimationSequence.Append(_incompleteText.DOFade(0, 0.01f));
        _incompleteTextAnimationSequence.Append(_incompleteText.transform.DOScale(new Vector2(1, 1), 0.01f));
        _incompleteTextAnimationSequence.Append(_incompleteText.DOFade(1, 0.2f));
        _incompleteTextAnimationSequence.Join(_incompleteText.transform.DOScale(new Vector2(1.05f, 1.05f), 0.2f));
        _incompleteTextAnimationSequence.AppendInterval(0.4f);
        _incompleteTextAnimationSequence.Append(_incompleteText.DOFade(0, 0.3f));
        _incompleteTextAnimationSequence.Join(_incompleteText.transform.DOScale(new Vector2(1f, 1f), 0.3f));
    }

    private void UpdateMissionAsClaimed()
    {
        // Runs through Invoke once the coin or text animation ends, and sets the same claimed
        // visuals as UpdateDisplay.
        _missionButton.enabled = false;
        _rewardContainerGameObject.SetActive(false);
        _tapToClaimTextGameObject.SetActive(false);
        _claimedTextGameObject.SetActive(true);

        _missionScrollRect.enabled = true;

        // Every active Coin-pool object goes back at once, including coins that have shrunk to
        // zero scale and still sit under the UIMission object.
        PoolController.Instance.ReturnAllPooledObjects(PoolController.PoolType.Coin);

        _uiController.EnableUIHide();
    }

    private void CoinSlideAnimation(int rewardAmount, float duration)
    {
        // At most 20 coins are spawned, whatever the reward.
        if (rewardAmount > 20)
        {
            rewardAmount = 20;
        }

        // For example, 0.4s over 20 coins gives 0.02s, which is raised to 0.025s; 5 coins give
        // 0.08s. A reward of 0 spawns nothing and schedules the claimed state with no delay.
        float animationDelay = duration / rewardAmount;

        if (animationDelay < 0.025f)
        {
            animationDelay = 0.025f;
        }

        float coinAnimationDuration = 0f;

        for (int i = 0; i < rewardAmount; i++)
        {
            // When the pool is empty and cannot grow, the loop stops and the delay below follows
            // the last coin actually spawned.
            var pooledObject = PoolController.Instance.GetPooledObject(_coinPrefab);
            if (pooledObject == null)
            {
                break;
            }
            pooledObject.SetActive(true);
            var rectTransform = pooledObject.GetComponent<RectTransform>();

            // Reparenting takes the coin out of the pool container, which is what keeps
            // GetPooledObject from handing out the same object again.
            rectTransform.SetParent(_coinRewardParentRectTransform);
            // Reset because an earlier slide left reused coins at zero scale.
            rectTransform.localScale = Vector3.one;
            rectTransform.position = _coinRectTransform.position;

            var sequence = DOTween.Sequence();
            sequence.AppendInterval(animationDelay * i);
            sequence.Append(rectTransform.DOMove(_uiMission.CoinRectTransform.position, duration));
            // The shrink runs 20% longer than the move, so a coin is still scaling down when it
            // reaches the icon.
            sequence.Join(rectTransform.DOScale(Vector3.zero, duration * 1.2f));

            // Ends at the last coin's arrival: with 20 coins at 0.4s, that is 0.4 + 0.025 × 19 =
            // 0.875s.
            coinAnimationDuration = duration + (animationDelay * i);
        }

        Invoke("UpdateMissionAsClaimed", coinAnimationDuration);
    }

    private void CoinRiseAnimation(int rewardAmount, float duration)
    {
        if (rewardAmount > 20)
        {
            rewardAmount = 20;
        }

        float animationDelay = duration / rewardAmount;
        // scaledPixelHeight is an int, so this divides as integers: 1920 gives a rise of 96.
        float targetDistance = Camera.main.scaledPixelHeight / 20;
        float coinAnimationDuration = 0f;

        for (int i = 0; i < rewardAmount; i++)
        {
            var pooledObject = PoolController.Instance.GetPooledObject(_coinPrefab);
            if (pooledObject == null)
            {
                break;
            }
            pooledObject.SetActive(true);
            var rectTransform = pooledObject.GetComponent<RectTransform>();

            rectTransform.SetParent(_coinRewardParentRectTransform);
            rectTransform.localScale = Vector3.one;
            rectTransform.position = _coinRectTransform.position;

            var imageArray = pooledObject.GetComponentsInChildren<Image>();

            var sequence = DOTween.Sequence();
            sequence.AppendInterval(animationDelay * i);
            // Each coin rises quickly (a fifth of the duration) while all its images fade out over
            // a third of it, then waits and shrinks.
            sequence.Append(rectTransform.DOMove(_coinRectTransform.position + new Vector3(0, targetDistance, 0), duration / 5));

            for (int j = 0; j < imageArray.Length; j++)
            {
                sequence.Join(imageArray[j].DOFade(0, duration / 3));
            }

            sequence.AppendInterval(duration);
            sequence.Append(rectTransform.DOScale(Vector3.zero, 0.1f));

            // Counts only up to the end of the last coin's fade: 0.4s with 20 coins gives 0.133 +
            // 0.02 × 19 ≈ 0.51s.
            coinAnimationDuration = (duration / 3) + (animationDelay * i);
        }

        Invoke("UpdateMissionAsClaimed", coinAnimationDuration);
    }

    private void AnimateCoinReward(int rewardAmount, float duration)
    {
        if (_coinAnimationType == CoinAnimationType.SlideToCoinIcon)
        {
            CoinSlideAnimation(rewardAmount, duration);
        }
        else if (_coinAnimationType == CoinAnimationType.RisingCoin)
        {
            CoinRiseAnimation(rewardAmount, duration);
        }
        else if (_coinAnimationType == CoinAnimationType.OnlyText)
        {

        }
    }

    IEnumerator CoinCountToTarget(int missionValue, float duration)
    {
        int coinAmount = 0;
        int targetAmount = 0;

        // Count Up Animation
        float timer = 0;
        while (timer < duration)
        {
            var progress = timer / duration;
            // Interpolates from missionValue toward targetAmount, which is 0, so the label runs
            // from the reward amount down to zero. For example, 50 at half progress shows 25.
            coinAmount = (int)Mathf.Lerp(missionValue, targetAmount, progress);
            _coinRewardText.text = string.Format("{0:n0}", coinAmount);
            yield return null;
            timer += Time.deltaTime;
        }

        // Animation End
        coinAmount = targetAmount;
        // Written once more after the loop, because the last frame's progress is below 1.
        _coinRewardText.text = string.Format("{0:n0}", coinAmount);
    }
}
