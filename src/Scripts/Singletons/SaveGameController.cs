using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs Awake before default-order scripts, so SaveGameData is loaded before they read it.
/// </summary>
[DefaultExecutionOrder(-100)]
[DisallowMultipleComponent]
public class SaveGameController : MonoBehaviour
{
    // Public Properties
    public SaveGameData SaveGameData => _saveGameData;
    public bool Hacked => _hacked;

    // Unity References
    public static SaveGameController Instance;

    private SaveGameData _saveGameData;
    private bool _hacked;
    private string _saveGameFilePath;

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

        _saveGameFilePath = Path.Combine(Application.persistentDataPath, "SaveGame.json");
        LoadGame();
    }

    // Public Methods
    public void SaveGame()
    {
        // ToJson without pretty print yields a single line, which LoadGame relies on when it reads
        // only the first line.
        string json = JsonUtility.ToJson(_saveGameData);

        Directory.CreateDirectory(Application.persistentDataPath);
        // File layout: the JSON, a newline, then the SHA-256 of that JSON as 64 uppercase hex
        // digits.
        File.WriteAllText(_saveGameFilePath, json + "\n" + Hash(json));
    }

    // Private Methods
    private void LoadGame()
    {
        // No file means a first launch: fresh defaults, and the save is not flagged.
        if (!File.Exists(_saveGameFilePath))
        {
            _saveGameData = new SaveGameData();
            return;
        }

        string[] lines = File.ReadAllLines(_saveGameFilePath);

        // An empty or unreadable save (an interrupted write) starts afresh; its missing or wrong hash shows it as hacked.
        try
        {
            _saveGameData = JsonUtility.FromJson<SaveGameData>(lines[0]);
        }
        catch (System.Exception)
        {
            _saveGameData = new SaveGameData();
        }
        _hacked = lines.Length < 2 || lines[1] != Hash(lines[0]);
    }

    private string Hash(string json)
    {
        return System.Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(json)));
    }
}
