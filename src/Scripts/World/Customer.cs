/*
 * A passenger that waits on the map and then rides in the player's cab. While the game UI is
 * active, a waiting customer loses happiness (floored at 50) and shows a random line every 10
 * seconds, drawn from generic lines plus lines for its destination. RideCab takes the customer off
 * the map. From then on, happiness keeps falling through five states, and at zero the player gets
 * a strike. CollisionHandler charges for hitting the wrong building, and DropOffHandler ends the
 * ride at the right one. Both SetupCustomer overloads reset the customer for reuse.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Customer : MonoBehaviour
{
    // Script Specific Fields
    public enum HappinessStateType
    {
        VeryHappy,
        Happy,
        Neutral,
        Sad,
        Angry,
    }

    /// <summary>
    /// These are found in Start, so Update depends on Start having run.
    /// </summary>
    private UIController _uiController;
    private PlayerController _playerController;
    private WorldController _worldController;

    [SerializeField]
    private TextMeshPro _dialogText;       
    
    [SerializeField]
    private SpriteRenderer _destinationSpriteRenderer;

    // Public Properties
    public SpriteRenderer DestinationSpriteRenderer { get => _destinationSpriteRenderer; private set => _destinationSpriteRenderer = value; }

    // Private Properties
    [SerializeField]
    private Building.BuildingType _customerDestinationBuildingType = Building.BuildingType.Barber;
    public Building.BuildingType CustomerDestinationBuildingType { get => _customerDestinationBuildingType; private set => _customerDestinationBuildingType = value; }

    [SerializeField] 
    private float _customerHappiness = 100f;
    public float CustomerHappiness { get => _customerHappiness; private set => _customerHappiness = value; }

    private HappinessStateType _customerHappinessStateType;
    public HappinessStateType CustomerHappinessStateType { get => _customerHappinessStateType; private set => _customerHappinessStateType = value; }

    private Transform _customerTransform;

    /// <summary>
    /// False while waiting on the map, true while riding. Update uses it to pick which branch runs.
    /// </summary>
    private bool _isInCab;

    private float _customerDialogCooldown = 10f;
    /// <summary>
    /// Starts at 0 until a SetupCustomer overload sets it, so a customer that was never set up
    /// shows a line on its first game frame.
    /// </summary>
    private float _customerDialogTimer;

    private List<string> _customerGenericDialogList = new List<string>
    {
        { "Where's that cab?!" },
        { "I'm gonna be late..." },
        { "I hate my boss" },
        { "Time for my interview" },
    };

    private List<string> _customerMallDialogList = new List<string>
    {
        { "I need new shoes" },
        { "My friends are waiting" },
    };

    private List<string> _customerRepairShopDialogList = new List<string>
    {
        { "I hope my car's fixed" },
        { "Stupid oil change..." },
        { "Need a tune up" },
        { "Beep Boop" },
    };

    private List<string> _customerDrugStoreDialogList = new List<string>
    {
        { "Achoo!" },
        { "My throat's sore" },
        { "I need meds" },
        { "My inhaler's empty" },
    };

    private List<string> _customerGymDialogList = new List<string>
    {
        { "I need to lift more" },
        { "Time to cycle" },
        { "Treadmill time!" },
    };

    private List<string> _customerBarberDialogList = new List<string>
    {
        { "I need a trim" },
        { "Gotta join my quartet" },
        { "Mullets look good" },
    };

    private List<string> _customerCafeDialogList = new List<string>
    {
        { "Lunch time!" },
        { "I need my joe" },
        { "Mmm donuts" },
        { "So hungry" },
    };

    // Unity Methods
    private void Awake()
    {
        _customerTransform = GetComponent<Transform>();
    }

    // Use this for initialization
    private void Start()
    {
        _uiController = FindObjectOfType<UIController>();
        _playerController = FindObjectOfType<PlayerController>();
        _worldController = FindObjectOfType<WorldController>();
    }

    // Update is called once per frame
    private void Update()
    {
        // All decay and dialog stop outside the Game UI.
        if (_uiController.ActiveUI != UIController.UIType.Game)
        {
            return;
        }

        if (!_isInCab) // As Customer
        {
            // Happiness drops by one point per second times the player's speed multiplier. With a
            // multiplier of 2, ten seconds cost 20 points.
            _customerHappiness -= Time.deltaTime * _playerController.SpeedMultiplier;

            _customerDialogTimer -= Time.deltaTime;

            // The floor is applied after the decrement, so a waiting customer boards with at least
            // 50 happiness.
            if (_customerHappiness < 50f)
            {
                _customerHappiness = 50f;
            }

            if (_customerDialogTimer <= 0)
            {
                DisplayCustomerDialog();
            }
        }

        else // As Driver
        {
            // Bands: 85 to 100 is VeryHappy (exactly 85 matches here first), 60 to under 85 is
            // Happy, 40 to under 60 Neutral, 20 to under 40 Sad, and below 20 Angry. A rider
            // boarding at 50 starts as Neutral.
            if (_customerHappiness > 0) // Still Happy
            {
                _customerHappiness -= Time.deltaTime * _playerController.SpeedMultiplier;

                if (_customerHappiness <= 100 && _customerHappiness >= 85) // VeryHappy
                {
                    if (_customerHappinessStateType != HappinessStateType.VeryHappy)
                    {
                        _customerHappinessStateType = HappinessStateType.VeryHappy;
                    }
                }

                else if (_customerHappiness <= 85 && _customerHappiness >= 60) // Happy
                {
                    if (_customerHappinessStateType != HappinessStateType.Happy)
                    {
                        _customerHappinessStateType = HappinessStateType.Happy;
                    }
                }

                else if (_customerHappiness < 60 && _customerHappiness >= 40) // Neutral
                {
                    if (_customerHappinessStateType != HappinessStateType.Neutral)
                    {
                        _customerHappinessStateType = HappinessStateType.Neutral;
                    }
                }

                else if (_customerHappiness < 40 && _customerHappiness >= 20) // Sad
                {
                    if (_customerHappinessStateType != HappinessStateType.Sad)
                    {
                        _customerHappinessStateType = HappinessStateType.Sad;
                    }
                }

                else // Angry
                {
                    if (_customerHappinessStateType != HappinessStateType.Angry)
                    {
                        _customerHappinessStateType = HappinessStateType.Angry;
                    }
                }
            }

            else // Not Happy
            {
                // The strike is applied once, because clearing _isInCab moves the customer to the
                // waiting branch next frame, which raises happiness back to 50.
                _playerController.ApplyStrike(this);
                _isInCab = false;
            }
        }
    }

    // Public Methods
    public void SetupCustomer()
    {
        // Random.Range with int arguments excludes the upper bound, so this picks 1 to 6, Barber
        // through RepairShop, never Null.
        _customerDestinationBuildingType = (Building.BuildingType)Random.Range(1, 7);
        _customerHappiness = 100f;
        _isInCab = false;
        _dialogText.gameObject.SetActive(false);
        _customerDialogTimer = _customerDialogCooldown;
        SetupDestinationSprite();
    }

    /// <summary>
    /// Unlike the parameterless overload, this one also moves the customer to the spawn point. The
    /// other overload keeps the current position.
    /// </summary>
    public void SetupCustomer(Vector2 spawnPoint, Building.BuildingType customerDestinationBuildingType)
    {
        _customerTransform.position = spawnPoint;
        _customerDestinationBuildingType = customerDestinationBuildingType;
        _customerHappiness = 100f;
        _isInCab = false;
        _dialogText.gameObject.SetActive(false);
        _customerDialogTimer = _customerDialogCooldown;
        SetupDestinationSprite();
    }

    /// <summary>
    /// Returns whether the customer is still in the cab. A wrong building costs 10 times the speed
    /// multiplier. If that brings happiness to 0 or below, the ride ends and false is returned,
    /// with no strike from this path. For example, 15 happiness at multiplier 2 becomes -5, which
    /// returns false. The matching building costs nothing.
    /// </summary>
    public bool CollisionHandler(Building.BuildingType buildingType)
    {
        if (buildingType != _customerDestinationBuildingType)
        {
            _customerHappiness -= 10 * _playerController.SpeedMultiplier;

            if (_customerHappiness <= 0)
            {
                _isInCab = false;
                return _isInCab;
            }
        }

        return _isInCab;
    }

    /// <summary>
    /// Returns false when the building matches, which ends the ride. Otherwise the cab state is
    /// returned unchanged.
    /// </summary>
    public bool DropOffHandler(Building.BuildingType buildingType)
    {
        if (buildingType == _customerDestinationBuildingType)
        {
            _isInCab = false;
            return _isInCab;
        }
            
        else
        {
            return _isInCab;
        }
    }

    /// <summary>
    /// The customer is parked far away at (99, 99, 99) instead of deactivated, so its Update keeps
    /// running the riding branch.
    /// </summary>
    public void RideCab()
    {
        _isInCab = true;
        _worldController.RemoveCustomerFromMap(this);
        _customerTransform.position = new Vector3(99f, 99f, 99f);
    }

    // Private Methods
    private void SetupDestinationSprite()
    {
        // A destination of Null leaves the current sprite as it is.
        if (_customerDestinationBuildingType == Building.BuildingType.Barber)
        {
            _destinationSpriteRenderer.sprite = AssetController.Instance.SpriteAsset.BarberIconSprite;
        }
            
        else if (_customerDestinationBuildingType == Building.BuildingType.Cafe)
        {
            _destinationSpriteRenderer.sprite = AssetController.Instance.SpriteAsset.CafeIconSprite;
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.DrugStore)
        {
            _destinationSpriteRenderer.sprite = AssetController.Instance.SpriteAsset.DrugStoreIconSprite;
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.Gym)
        {
            _destinationSpriteRenderer.sprite = AssetController.Instance.SpriteAsset.GymIconSprite;
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.Mall)
        {
            _destinationSpriteRenderer.sprite = AssetController.Instance.SpriteAsset.MallIconSprite;
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.RepairShop)
        {
            _destinationSpriteRenderer.sprite = AssetController.Instance.SpriteAsset.RepairShopIconSprite;
        }
    }

    private void DisplayCustomerDialog()
    {
        // Copies the generic lines so that AddRange does not grow the shared field lists. For a
        // Barber destination that gives 4 + 3 = 7 lines, and Random.Range(0, 7) picks an index
        // from 0 to 6.
        List<string> combinedList = new List<string>(_customerGenericDialogList);
        if (_customerDestinationBuildingType == Building.BuildingType.Barber)
        {
            combinedList.AddRange(_customerBarberDialogList);
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.Cafe)
        {
            combinedList.AddRange(_customerCafeDialogList);
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.DrugStore)
        {
            combinedList.AddRange(_customerDrugStoreDialogList);
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.Gym)
        {
            combinedList.AddRange(_customerGymDialogList);
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.Mall)
        {
            combinedList.AddRange(_customerMallDialogList);
        }

        else if (_customerDestinationBuildingType == Building.BuildingType.RepairShop)
        {
            combinedList.AddRange(_customerRepairShopDialogList);
        }

        _dialogText.text = combinedList[Random.Range(0, combinedList.Count)];

        // The color is reset to opaque white before DOFade takes alpha to 0 over 5 seconds. The
        // text object stays active and just becomes transparent.
        _dialogText.color = Color.white;
        _dialogText.gameObject.SetActive(true);
        _dialogText.DOFade(0f, 5f);

        _customerDialogTimer = _customerDialogCooldown;
    }
}
