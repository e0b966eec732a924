/*
 * Adds three inspector buttons, enabled only in play mode, that each try out one helper. The first
 * logs the result of a string extension on a fixed string. The second draws 100 weighted random
 * indices and logs an enemy tier for each. The third asks the GameController singleton to shake
 * the camera.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[DisallowMultipleComponent]
public class Demo : MonoBehaviour
{
    // Unity References
    [SerializeField]
    private bool _testBool;

    [SerializeField]
    private int _testInt;

    [SerializeField]
    private float _testFloat;

    [SerializeField]
    private string _testString;

    [SerializeField]
    private Vector2 _testVector2;

    [SerializeField]
    private Vector3 _testVector3;

    [SerializeField]
    private GameObject _testGameObject;

    [SerializeField]
    private GameObject _testPrefab;

    [SerializeField]
    private Transform _testTransform;

    [SerializeField]
    private RectTransform _testRectTransform;

    [SerializeField]
    private Image _testImage;

    [SerializeField]
    private Button _testButton;

    [SerializeField]
    private ScrollRect _testScrollRect;

    [SerializeField]
    private Scrollbar _testScrollbar;

    [SerializeField]
    private Slider _testSlider;

    [SerializeField]
    private TextMeshProUGUI _testTextMeshProUGUI;

    // Unity Specific Methods

    private void Awake()
    {

    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    // Public Methods

    [DisableInEditorMode]
    [Button("First Demo Method", ButtonSizes.Small)]
    public void FirstDemoMethod()
    {
        string s = "demoooo";

        // The extension's result replaces s, and the new value is what gets logged.
        s = s.RemoveEverythingAfterFirst("o");

        Debug.Log(s);
    }

    [DisableInEditorMode]
    [Button("Second Demo Method", ButtonSizes.Small)]
    public void SecondDemoMethod()
    {
        // The three weights sum to 1.0, and their positions match the tier checks below: 0 is
        // weak, 1 medium and 2 hard.
        float[] probabilityArray = { 0.58f, 0.36f, 0.06f };

        for (int i = 0; i < 100; i++)
        {
            int index = probabilityArray.FitnessProportionateSelection();

            // Only indices 0 to 2 are handled, so any other returned index logs nothing for that
            // draw.
            if (index == 0) // Weak
            {
                Debug.Log("Weak Enemy");
            }

            else if (index == 1) // Medium
            {
                Debug.Log("Medium Enemy");
            }

            else if (index == 2) // Hard
            {
                Debug.Log("Hard Enemy");
            }
        }
    }

    [DisableInEditorMode]
    [Button("Third Demo Method", ButtonSizes.Small)]
    public void ThirdDemoMethod()
    {
        float duration = 0.3f;
        float strength = 0.25f;
        int vibrato = 15;
        float randomness = 90;

        // GameController.ShakeCamera ignores this call while an earlier shake is still running, so
        // pressing the button repeatedly does not stack shakes.
        GameController.Instance.ShakeCamera(duration, strength, vibrato, randomness);
    }
}
