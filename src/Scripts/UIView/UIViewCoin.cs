/*
 * Shows the saved coin total in a label and animates it counting toward the current saved value.
 * Start seeds the label and cached amount; each UpdateCoinText call stops any running count and
 * starts a new one from the cached amount.
 */
#region

using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion

/// <summary>
///     UI view that shows the player's coins.
/// </summary>
[DisallowMultipleComponent]
public class UIViewCoin : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _coinText;

    /// <summary>
    /// Value last shown; an interrupted count resumes from here rather than jumping.
    /// </summary>
    private int _coinAmount;

    private Coroutine _coinCountRoutine;

    private void Awake()
    {
    }

    private void Start()
    {
        _coinText.text = $"{SaveGameController.Instance.SaveGameData.Coin:n0}";
        _coinAmount = SaveGameController.Instance.SaveGameData.Coin;
    }

    public void UpdateCoinText(float duration)
    {
        if (_coinCountRoutine != null) StopCoroutine(_coinCountRoutine);
        _coinCountRoutine = StartCoroutine(CoinCountToTarget(SaveGameController.Instance.SaveGameData.Coin, duration));
    }

    private IEnumerator CoinCountToTarget(int targetAmount, float duration)
    {
        var startAmount = _coinAmount;
        for (var timer = 0f; timer < duration; timer += Time.deltaTime)
        {
            var progress = timer / duration;
            _coinAmount = (int)Mathf.Lerp(startAmount, targetAmount, progress);
            _coinText.text = $"{_coinAmount:n0}";
            yield return null; // Wait for the next frame
        }

        // The loop stops before progress reaches 1 and the cast truncates, so the exact target is
        // set here; this also covers a zero duration, where the loop never runs.
        _coinAmount = targetAmount;
        _coinText.text = $"{_coinAmount:n0}";
    }
}
