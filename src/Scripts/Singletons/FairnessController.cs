/*
 * Persistent singleton that nudges the saved AlphaModifier after each game, depending on whether
 * the saved score reached a target. A signed streak counter tracks consecutive bad games
 * (positive) or good games (negative). Each adjustment grows geometrically with the streak length,
 * using a base computed once in Awake. The result is clamped to the range 0 to
 * _maximumFairnessModifier and saved immediately. It relies on SaveGameController.Instance being
 * set up before AdjustFairness runs.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(SaveGameController))]
public class FairnessController : MonoBehaviour
{
    // Unity References
    public static FairnessController Instance;

    [SerializeField]
    private int _targetScore = 0;

    [SpaceAttribute]
    [ReadOnly]
    [SerializeField]
    private int _consecutiveGamesCounter = 0;

    [Range(0.1f, 0.6f)]
    [SerializeField]
    private float _maximumFairnessModifier = 0.2f;

    [Range(5, 15)]
    [SerializeField]
    private int _maximumConsecutiveGames = 7;

    [ReadOnly]
    [SerializeField]
    private float _base;

    [ReadOnly]
    [SerializeField]
    private float _delta = 0.001f;

    /// <summary>
    /// Holds +1 after a bad game and -1 after a good one. It is the sign of the step added to
    /// alpha.
    /// </summary>
    private int _recentPerformanceDirection;

    // Unity Specific Methods
    private void Awake()
    {
        // Singleton will be destroyed on game restart if this fails
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        else
        {
            Destroy(gameObject);
            return;
        }

        // The base is computed only here, so changing the maximum games or modifier at runtime
        // does not change the step sizes.
        _base = CalculateBase(_maximumConsecutiveGames, _maximumFairnessModifier);
    }

    // Public Methods
    public void AdjustFairness()
    {
        // A target score of zero or less turns adjustment off entirely, and nothing is saved.
        if (_targetScore <= 0)
        {
            return;
        }

        if (SaveGameController.Instance.SaveGameData.Score < _targetScore) // Bad Performance
        {
            // When the direction flips, the streak restarts at zero instead of continuing. For
            // example, a counter of -3 followed by a bad game becomes 0, and the next bad game
            // makes it 1.
            if (_consecutiveGamesCounter < 0)
            {
                _consecutiveGamesCounter = 0;
            }

            else
            {
                _consecutiveGamesCounter++;
            }

            _recentPerformanceDirection = 1; // Increasing Alpha Modifier
        }

        else // Good Performance
        {
            if (_consecutiveGamesCounter > 0)
            {
                _consecutiveGamesCounter = 0;
            }

            else
            {
                _consecutiveGamesCounter--;
            }

            _recentPerformanceDirection = -1; // Decreasing Alpha Modifier
        }

        float alpha = SaveGameController.Instance.SaveGameData.AlphaModifier;

        // The step is delta times base raised to the streak length. With delta 0.001, base 2 and a
        // counter of 3, the step is 0.008, added after a bad game or subtracted after a good one.
        alpha += _recentPerformanceDirection * _delta * Mathf.Pow(_base, Mathf.Abs(_consecutiveGamesCounter));

        if (alpha < 0f)
        {
            alpha = 0f;
        }

        else if (alpha > _maximumFairnessModifier)
        {
            alpha = _maximumFairnessModifier;
        }

        SaveGameController.Instance.SaveGameData.AlphaModifier = alpha;
        SaveGameController.Instance.SaveGame();
    }

    // Private Methods

    private float CalculateBase(int maximumConsecutiveGames, float maximumFairnessModifier)
    {
        // A non-positive game count returns a base of 0.
        if (maximumConsecutiveGames <= 0)
        {
            return 0f;
        }

        float calculatedBase = 0f;
        float sum = 0f;

        // Raises the base in steps of 0.1 until delta times the sum of base^0 through base^N
        // reaches the maximum modifier. For N = 7, max 0.2 and delta 0.001, the sum must reach
        // 200: a base of 1.9 gives about 188, while about 2.0 gives 255, so the loop ends near
        // 2.0.
        while (_delta * sum < maximumFairnessModifier)
        {
            calculatedBase += 0.1f;
            sum = 0f;

            for (int i = maximumConsecutiveGames; i >= 0; i--)
            {
                sum += Mathf.Pow(calculatedBase, i);
            }
        }

        return calculatedBase;
    }
}
