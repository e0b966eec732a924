/*
 * Shows the saved score as text with thousands separators and counts it up or down to the current
 * saved score on request. Start seeds the text and the cached count from save data.
 * UpdateScoreText restarts the count from the cached value, so a count that is cut short carries
 * on from where it stopped.
 */
using System.Collections;
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UIViewScore : MonoBehaviour
{
    #region FIELDS

    [SerializeField] TextMeshProUGUI _scoreText;
    
    #endregion

    #region FIELDS

    int _scoreAmount;
    Coroutine _scoreCountRoutine;

    #endregion

    #region MONOBEHAVIOUR METHODS

    void Awake()
    {}

    // Start is called before the first frame update
    void Start()
    {
        _scoreText.text = $"{SaveGameController.Instance.SaveGameData.Score:n0}";
        _scoreAmount = SaveGameController.Instance.SaveGameData.Score;
    }
    
    #endregion

    #region METHODS

    public void UpdateScoreText(float duration)
    {
        if (_scoreCountRoutine != null)
            StopCoroutine(_scoreCountRoutine);
        // The target is read once, at call time.
        _scoreCountRoutine = StartCoroutine(ScoreCountToTarget(SaveGameController.Instance.SaveGameData.Score, duration));
    }

    IEnumerator ScoreCountToTarget(int targetAmount, float duration)
    {
        int startAmount = _scoreAmount;
        float timer = 0;
        while (timer < duration)
        {
            float progress = timer / duration;
            // For example, with a start of 1000, a target of 2000 and progress 0.25, the count
            // shows 1250.
            _scoreAmount = (int) Mathf.Lerp(startAmount, targetAmount, progress);
            _scoreText.text = $"{_scoreAmount:n0}";
            yield return null;

            timer += Time.deltaTime;
        }

        // The loop ends before progress reaches 1, so this sets the exact target. With a duration
        // of zero or less it jumps there at once.
        _scoreAmount = targetAmount;
        _scoreText.text = $"{_scoreAmount:n0}";
    }
    #endregion
}
