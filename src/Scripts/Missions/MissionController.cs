/*
 * Tracks progress through five missions in order. The current mission is kept in the save data,
 * and each mission's counters live in the asset controller's mission dictionary. One instance
 * persists across scene loads and, on Awake, fills the counters of missions already passed. Each
 * IncrementMissionCounter call advances the current mission's counter. When the counter reaches
 * its maximum, the saved mission moves on, the game is saved and a flag stays raised until
 * ResetMissionCompleteDuringGameplay clears it.
 */
using UnityEngine;

[DefaultExecutionOrder(-80)]
[DisallowMultipleComponent]
public class MissionController : MonoBehaviour
{
    // Public Properties
    public MissionType CurrentMissionType => SaveGameController.Instance.SaveGameData.CurrentMissionType;
    public MissionType LastMissionType => MissionType.Fifth;
    public MissionData CurrentMissionData => AssetController.Instance.MissionAsset.MissionDictionary[CurrentMissionType];
    public bool MissionCompleteDuringGameplay => _missionCompleteDuringGameplay;

    // Unity References
    public static MissionController Instance;

    private UIGame _uiGame;

    private bool _missionCompleteDuringGameplay;

    public enum MissionType
    {
        First,
        Second,
        Third,
        Fourth,
        Fifth,
    }

    // Unity Specific Methods
    private void Awake()
    {
        // Singleton will be destroyed on game restart if this fails
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        foreach (var mission in AssetController.Instance.MissionAsset.MissionDictionary)
        {
            // Enum values compare by their order, so with current mission Third, the First and
            // Second counters are set to their maximums.
            if (mission.Key < CurrentMissionType)
            {
                mission.Value.CurrentCounter = mission.Value.MaxCounter;
            }
        }
    }

    private void Start()
    {
        _uiGame = FindObjectOfType<UIGame>();
    }

    // Public Methods
    public void ResetMissionCompleteDuringGameplay()
    {
        _missionCompleteDuringGameplay = false;
    }

    public void IncrementMissionCounter()
    {
        // After Fifth completes, the saved value becomes one past Fifth, so later calls are
        // ignored here.
        if (CurrentMissionType > LastMissionType)
        {
            return;
        }

        MissionData missionData = CurrentMissionData;
        missionData.CurrentCounter += 1;

        if (missionData.CurrentCounter >= missionData.MaxCounter)
        {
            _missionCompleteDuringGameplay = true;
            SaveGameController.Instance.SaveGameData.CurrentMissionType += 1;
            SaveGameController.Instance.SaveGame();
        }

        // _uiGame is found in Start, so increments must come after Start has run.
        _uiGame.UpdateMissionInfo();
        _uiGame.FlairMissionInfo();
    }
}
