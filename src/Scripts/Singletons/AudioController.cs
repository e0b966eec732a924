using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour
{
    // Unity References
    public static AudioController Instance;

    private AudioSource _audioSource;

    // One clip a SoundEffectType, in its order
    [SerializeField]
    private AudioClip[] _soundEffectAudioClipArray;

    /// <summary>
    /// New values go at the end, along with a matching clip.
    /// </summary>
    public enum SoundEffectType
    {
        ButtonClick,
        Collision,
        CustomerPickUp,
        CustomerDropOff,
        CustomerTip,
        PlayerStrike,
        MissionComplete,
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

        _audioSource = GetComponent<AudioSource>();
    }

    // Public Methods
    public void PlaySoundEffect(SoundEffectType soundEffectType)
    {
        // The enum value is the array index, so the clips must follow the enum order and cover
        // every value, or this throws IndexOutOfRangeException.
        _audioSource.PlayOneShot(_soundEffectAudioClipArray[(int)soundEffectType]);
    }
}
