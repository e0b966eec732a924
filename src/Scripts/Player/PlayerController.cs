/*
 * Runs the player's cab: touch steering, passenger pickup and drop-off, strikes, and the on-screen
 * guidance for each passenger. Unity trigger and collision callbacks change the passenger list,
 * and Update redraws the arrows and destination icons from that list every frame. Slot i of the
 * display, arrow, image and timer lists always belongs to _customerList[i]. When a passenger
 * leaves, ReleaseCustomer hides their slots and the next Update activates the slots again for
 * whoever remains. SetupPlayer starts a new run and PlayerContinue resumes after a game over; both
 * clear the passengers, strikes and speed multiplier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private List<GameObject> _customerInfoDisplayGameObjectList = null;
    /// <summary>
    /// One destination panel per passenger slot. Pickup and Update index this list by the
    /// passenger's position in _customerList.
    /// </summary>
    [SerializeField] private List<RectTransform> _customerInfoDisplayRectTransformsList = new List<RectTransform>();
    /// <summary>
    /// Filled in Start with one destination icon Image per panel, so it lines up index for index
    /// with the panel list.
    /// </summary>
    private List<Image> _customerInfoDisplayImageList = new List<Image>();
    /// <summary>
    /// Filled in Start with the radial fill Image under each destination icon, which shows the
    /// passenger's remaining happiness.
    /// </summary>
    private List<Image> _customerInfoRadialTimerList = new List<Image>();
    [SerializeField] private List<Image> _strikeImageList = new List<Image>();
    /// <summary>
    /// Read from the first strike image in Start and used to reset every strike image when a run
    /// starts or resumes.
    /// </summary>
    private Color _strikeImageOriginalColour;
    [SerializeField] private List<GameObject> _guidanceArrowGameObjectList = new List<GameObject>();
    private List<Transform> _guidanceArrowTransformList = new List<Transform>();
    private List<SpriteRenderer> _guidanceArrowSpriteRendererList = new List<SpriteRenderer>();
    private UIController _uiController;
    private UIViewScore _uiViewScore;
    private UIViewCoin _uiViewCoin;
    private UIGame _uiGame;
    private WorldController _worldController;
    [SerializeField] private Transform _playerSpawnPointTransform = null;
    private Transform _playerTransform;
    private Vector3 _playerLastPosition;
    private Rigidbody2D _playerRigidbody2D;
    /// <summary>
    /// Speed along the cab's facing while a finger is down, in world units per second.
    /// </summary>
    private float _playerAcceleration = 7.5f;
    private int _playerStrikeCounter;
    private int _playerMaxStrikes = 3;
    private bool _playerIsMoving = false;
    private SpriteRenderer _playerSpriteRenderer;
    private SpriteColorAnimator _playerSpriteColourAnimator;
    private Camera _mainCamera;
    private Transform _mainCameraTransform;
    private Vector3 _mainCameraOriginalPosition;
    /// <summary>
    /// Caps _customerList. Slots are indexed by list position, so the panel and arrow lists need at
    /// least this many entries.
    /// </summary>
    private int _maxAmountOfPassengers = 2;
    private List<Customer> _customerList = new List<Customer>();
    /// <summary>
    /// Seconds that must pass between two building collisions before the second is handled.
    /// </summary>
    private float _collisionCoolDown = 2f;
    private float _collisionTimer;
    /// <summary>
    /// Seconds a floating message blocks the next crash message. Each DisplayText call resets the
    /// countdown.
    /// </summary>
    private float _textDisplayCooldown = 3f;
    private float _textDisplayTimer;
    /// <summary>
    /// Starts at 1, rises by 0.1 per release that deactivates a drop-off, is capped at
    /// _maxModifier, and is reset to 1 by SetupPlayer and PlayerContinue.
    /// </summary>
    private float _speedMultiplier = 1f;
    public float SpeedMultiplier
    {
        get { return _speedMultiplier; }
        private set { _speedMultiplier = value; }
    }
    private float _maxModifier = 3f;
    private int _textSize = 40;
    /// <summary>
    /// Set by ApplyStrike on the final strike and read by Update, which schedules the continue
    /// screen only once.
    /// </summary>
    private bool _gameOver;
    private List<string> _playerCollisionMessageList = new List<string>
    {
        "Ouch!",
        "Terrible Driving!",
        "Stop Crashing!",
        "Watch The Road!",
        "Look Out!"
    };

    /// <summary>
    /// Caches this object's components before any Start runs, so other scripts can call SetupPlayer
    /// early.
    /// </summary>
    private void Awake()
    {
        _playerTransform = GetComponent<Transform>();
        _playerRigidbody2D = GetComponent<Rigidbody2D>();
        _playerSpriteColourAnimator = GetComponent<SpriteColorAnimator>();
        _playerSpriteRenderer = GetComponent<SpriteRenderer>();
    }
    /// <summary>
    /// Looks up scene singletons and prepares the UI slots. All panels and arrows start hidden
    /// until a passenger fills them.
    /// </summary>
    private void Start()
    {
        _mainCamera = Camera.main;
        _mainCameraTransform = _mainCamera.transform;
        _mainCameraOriginalPosition = _mainCameraTransform.position;

        _uiController = FindObjectOfType<UIController>();
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiGame = FindObjectOfType<UIGame>();
        _worldController = FindObjectOfType<WorldController>();

        // Needs at least one strike image assigned.
        _strikeImageOriginalColour = _strikeImageList[0].color;

        for (int i = 0; i < _customerInfoDisplayRectTransformsList.Count; i++)
        {
            // GetComponentsInChildren includes the object's own Image, so index 1 picks the next
            // Image below it. The radial timer is found the same way one level further down.
            _customerInfoDisplayImageList.Add(_customerInfoDisplayRectTransformsList[i].gameObject.GetComponentsInChildren<Image>()[1]);
            _customerInfoRadialTimerList.Add(_customerInfoDisplayImageList[i].gameObject.GetComponentsInChildren<Image>()[1]);
            _customerInfoDisplayRectTransformsList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _guidanceArrowGameObjectList.Count; i++)
        {
            _guidanceArrowTransformList.Add(_guidanceArrowGameObjectList[i].transform);
            _guidanceArrowSpriteRendererList.Add(_guidanceArrowGameObjectList[i].GetComponentInChildren<SpriteRenderer>());
            _guidanceArrowGameObjectList[i].SetActive(false);
        }
    }
    private void Update()
    {
        // Gameplay, timers and camera freeze whenever the active UI isn't the game screen.
        if (_uiController.ActiveUI != UIController.UIType.Game) return;

        // Once the strike count reaches the maximum, movement stops and only the game-over branch
        // runs.
        if (_playerStrikeCounter < _playerMaxStrikes)
        {
            _collisionTimer -= Time.deltaTime;
            _textDisplayTimer -= Time.deltaTime;

            Move();
            // The camera follows the cab on x and y but keeps its own z, so it stays in front of
            // the sprites.
            _mainCameraTransform.position = _playerTransform.position.NewZ(_mainCameraTransform.position.z);

            if (_customerList.Count != 0)
            {
                for (int i = 0; i < _customerList.Count; i++)
                {
                    //Calculate Destination Direction
                    Vector3 destination = _worldController.BuildingPosition(_customerList[i].CustomerDestinationBuildingType);
                    // The -90 turns an atan2 angle measured from +x into one measured from the
                    // arrow's up axis. A destination straight to the right gives atan2 = 0, so the
                    // angle is -90 and the arrow's up rotates to point right.
                    Vector3 difference = destination - _playerTransform.position;
                    float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg - 90;

                    //Setup UI
                    if (!_customerInfoDisplayRectTransformsList[i].gameObject.activeSelf)
                    {
                        _customerInfoDisplayRectTransformsList[i].gameObject.SetActive(true);
                        // Also covers a passenger who moved down a slot after a release, because
                        // ReleaseCustomer hid that slot.
                        _customerInfoDisplayImageList[i].sprite = _customerList[i].DestinationSpriteRenderer.sprite;
                    }

                    //Setup Arrow Guidance
                    if (!_guidanceArrowGameObjectList[i].gameObject.activeSelf)
                    {
                        _guidanceArrowGameObjectList[i].gameObject.SetActive(true);
                        // An arrow activated this frame is aimed next frame, so its screen
                        // position is read only after it is visible.
                        continue;
                    }
                    else
                    {
                        // With no x/y tilt the arrow's forward is the world z axis, so this sets
                        // only the z rotation to the computed angle.
                        _guidanceArrowTransformList[i].eulerAngles = _guidanceArrowTransformList[i].forward * rotationZ;

                        //calculate the screen position of spriteRenderer
                        Vector2 arrowScreenPosition = RectTransformUtility.WorldToScreenPoint(_mainCamera, _guidanceArrowSpriteRendererList[i].transform.position);
                        _customerInfoDisplayRectTransformsList[i].position = arrowScreenPosition;
                        // The panel sits on the arrow's sprite and is turned 180 degrees from it.
                        _customerInfoDisplayRectTransformsList[i].eulerAngles = Vector3.forward * (rotationZ + 180);

                        // Resets the icon's rotation to zero so it stays upright while its parent
                        // turns. The radial fill below it shows happiness over 100, so 75 fills
                        // three quarters.
                        _customerInfoDisplayRectTransformsList[i].GetChild(0).eulerAngles = Vector3.zero;

                        //Update How Much Time Until Customer Leaves This Place
                        _customerInfoRadialTimerList[i].fillAmount = _customerList[i].CustomerHappiness / 100;
                    }
                }
            }

            // Compares exact positions, so any change since the last frame counts as moving.
            if (_playerTransform.position == _playerLastPosition)
            {
                _playerIsMoving = false;
            }
            else
            {
                _playerLastPosition = _playerTransform.position;
                _playerIsMoving = true;
            }
        }
        else if (_gameOver)
        {
            // Invoke calls the method by name after 2 seconds. The flag is cleared so the call
            // isn't queued again on every later frame.
            _uiController.Invoke("UIGameContinue", 2f);
            _gameOver = false;
        }
    }
    /// <summary>
    /// Every collision during play plays a sound and vibrates. Only buildings go on to affect
    /// passengers.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (_uiController.ActiveUI != UIController.UIType.Game) return;

        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.Collision);
        GameController.Instance.Vibrate();

        if (collision.collider.CompareTag("Building"))
        {
            // Collisions within 2 seconds of the last handled one are ignored, so one crash costs
            // at most one round of handler calls.
            if (_collisionTimer > 0) return;
            _collisionTimer = _collisionCoolDown;
            Building building = collision.gameObject.GetComponent<Building>();
            // Null stands in when the collider has the Building tag but no Building component.
            Building.BuildingType buildingType = Building.BuildingType.Null;
            if (building != null)
            {
                buildingType = building.BuildingTypeName;
            }
            if (_customerList.Count > 0)
            {
                // Walks backwards because ApplyStrike removes entries from _customerList.
                for (int i = _customerList.Count - 1; i >= 0; i--)
                {
                    // The customer's handler decides whether they stay. False means they leave and
                    // the player gets a strike.
                    bool isInCab = _customerList[i].CollisionHandler(buildingType);
                    if (isInCab == false)
                    {
                        ApplyStrike(_customerList[i]);
                    }
                    else //If Still In Cab Give Text Prompt
                    {
                        // With two passengers still aboard, the cooldown lets only the first show
                        // a message.
                        if (_textDisplayTimer > 0) continue;
                        PoolController.Instance.DisplayText(_playerCollisionMessageList[Random.Range(0, _playerCollisionMessageList.Count)], _textSize, Color.red, _uiGame.transform, _playerTransform.position, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
                        _textDisplayTimer = _textDisplayCooldown;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Trigger zones handle pickup, see-through buildings and drop-off.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Customer"))
        {
            // A customer trigger beyond two passengers shows "Cab Full" and changes nothing else.
            if (_customerList.Count < _maxAmountOfPassengers)
            {
                AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.CustomerPickUp);

                Customer customer = collision.GetComponent<Customer>();
                customer.RideCab();
                _customerList.Add(customer);

                //Setup UI
                int index = _customerList.Count - 1;
                // The new passenger takes the last slot. Update turns on the arrow next frame.
                _customerInfoDisplayRectTransformsList[index].gameObject.SetActive(true);
                _customerInfoDisplayImageList[index].sprite = _customerList[index].DestinationSpriteRenderer.sprite;

                // Lights up the destination's drop-off zone. ReleaseCustomer turns it off again.
                _worldController.ActivateBuildingDropOff(customer.CustomerDestinationBuildingType);
            }
            else
            {
                PoolController.Instance.DisplayText("Cab Full", _textSize, ColorExtension.White, _uiGame.transform, _playerTransform.position, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
                _textDisplayTimer = _textDisplayCooldown;
            }
        }
        else if (collision.CompareTag("Behind Building"))
        {
            // Halves the alpha of the parent sprite so the cab stays visible behind it.
            // OnTriggerExit2D sets it back to 1.
            SpriteRenderer spriteRenderer = collision.transform.parent.GetComponent<SpriteRenderer>();
            Color color = spriteRenderer.color;
            color.a = 0.5f;
            spriteRenderer.color = color;
        }
        else if (collision.CompareTag("DropOff"))
        {
            Building building = collision.transform.parent.GetComponent<Building>();
            Building.BuildingType buildingType = Building.BuildingType.Null;
            // Drop-off triggers whose parent has no Building are ignored.
            if (building == null) return;
            buildingType = building.BuildingTypeName;
            if (_customerList.Count > 0)
            {
                // Walks backwards because ReleaseCustomer removes entries. Each passenger bound
                // for this building is dropped off.
                for (int i = _customerList.Count - 1; i >= 0; i--)
                {
                    bool isInCab = _customerList[i].DropOffHandler(buildingType);
                    if (isInCab == false)
                    {
                        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.CustomerDropOff);

                        // Counted before the release. Dropping off while carrying two passengers
                        // earns one coin and the tip sound.
                        if (_customerList.Count > 1)
                        {
                            SaveGameController.Instance.SaveGameData.Coin += 1;
                            _uiViewCoin.UpdateCoinText(.1f);
                            PoolController.Instance.DisplayText("Dropped Off", _textSize, ColorExtension.Gold, _uiGame.transform, _playerTransform.position + Vector3.up, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
                            _textDisplayTimer = _textDisplayCooldown;

                            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.CustomerTip);
                        }
                        else
                        {
                            PoolController.Instance.DisplayText("Dropped Off", _textSize, Color.green, _uiGame.transform, _playerTransform.position, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
                            _textDisplayTimer = _textDisplayCooldown;
                        }

                        // The cast truncates happiness before it is multiplied, so 87.6 becomes 87
                        // and then 870 points.
                        SaveGameController.Instance.SaveGameData.Score += (int)_customerList[i].CustomerHappiness * 10;
                        MissionController.Instance.IncrementMissionCounter();
                        _uiViewScore.UpdateScoreText(2f);

                        _playerSpriteColourAnimator.SetAnimationColour(ColorExtension.Green);
                        _playerSpriteColourAnimator.StartAnimation();

                        // Release comes last because the lines above still read _customerList[i].
                        ReleaseCustomer(_customerList[i]);
                        building.DeactivateDropOffZone();
                    }
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Behind Building"))
        {
            SpriteRenderer spriteRenderer = collision.transform.parent.GetComponent<SpriteRenderer>();
            Color color = spriteRenderer.color;
            // Restores the full alpha that OnTriggerEnter2D halved.
            color.a = 1f;
            spriteRenderer.color = color;
        }
    }
    /// <summary>
    /// Resets the player for a fresh run: sprite, spawn pose, strikes, colour, camera, UI slots,
    /// score display, physics and speed.
    /// </summary>
    public void SetupPlayer()
    {
        UpdatePlayerSprite();

        _playerTransform.position = _playerSpawnPointTransform.position;
        _playerTransform.rotation = _playerSpawnPointTransform.rotation;

        // Resets strikes so Update's gameplay branch runs again.
        _playerStrikeCounter = 0;

        _playerSpriteColourAnimator.StopAnimation();
        _playerSpriteRenderer.color = Color.white;

        // Moves the camera back to the spot recorded in Start. From then on Update makes it follow
        // the cab.
        _mainCameraTransform.position = _mainCameraOriginalPosition;

        for (int i = 0; i < _strikeImageList.Count; i++)
        {
            _strikeImageList[i].color = _strikeImageOriginalColour;
        }

        _customerList.Clear();

        for (int i = 0; i < _customerInfoDisplayRectTransformsList.Count; i++)
        {
            _customerInfoDisplayRectTransformsList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _guidanceArrowGameObjectList.Count; i++)
        {
            _guidanceArrowGameObjectList[i].SetActive(false);
        }
        _uiViewScore.UpdateScoreText(0f);

        // Clears leftover motion so the cab doesn't drift from the spawn point.
        _playerRigidbody2D.velocity = Vector3.zero;
        _playerRigidbody2D.angularVelocity = 0; 

        _speedMultiplier = 1f;

        _gameOver = false;
    }
    /// <summary>
    /// Like SetupPlayer but leaves the sprite, camera, score display and Rigidbody velocities as
    /// they are, so the run continues with its score.
    /// </summary>
    public void PlayerContinue()
    {
        _playerStrikeCounter = 0;

        _playerSpriteColourAnimator.StopAnimation();
        _playerSpriteRenderer.color = Color.white;

        _playerTransform.position = _playerSpawnPointTransform.position;
        _playerTransform.rotation = _playerSpawnPointTransform.rotation;

        for (int i = 0; i < _strikeImageList.Count; i++)
        {
            _strikeImageList[i].color = _strikeImageOriginalColour;
        }

        _customerList.Clear();

        for (int i = 0; i < _customerInfoDisplayRectTransformsList.Count; i++)
        {
            _customerInfoDisplayRectTransformsList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _guidanceArrowGameObjectList.Count; i++)
        {
            _guidanceArrowGameObjectList[i].SetActive(false);
        }

        _speedMultiplier = 1f;

        _gameOver = false;
    }
    /// <summary>
    /// Adds a strike and takes the passenger out of the cab. Passengers not in the cab are ignored.
    /// </summary>
    public void ApplyStrike(Customer customer)
    {
        if (!_customerList.Contains(customer)) return;

        GameController.Instance.Vibrate();

        if (_playerStrikeCounter < _playerMaxStrikes)
        {
            // The count before the increment picks the image, so the first strike turns image 0
            // red and the count becomes 1.
            _strikeImageList[_playerStrikeCounter].color = Color.red;
            _playerStrikeCounter++;
            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.PlayerStrike);

            _playerSpriteColourAnimator.SetAnimationColour(ColorExtension.Red);
            _playerSpriteColourAnimator.StartAnimation();

            PoolController.Instance.DisplayText("Customer left", _textSize, Color.red, _uiGame.transform, _playerTransform.position, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
            _textDisplayTimer = _textDisplayCooldown;

            // Reaching the maximum stops Update's gameplay branch. Update then sees _gameOver and
            // schedules the continue screen.
            if (_playerStrikeCounter == _playerMaxStrikes)
            {
                _gameOver = true;
            }
        }

        // Runs even when the strike count is already at the maximum, so the passenger always
        // leaves.
        ReleaseCustomer(customer);
    }
    /// <summary>
    /// Returns the passenger to the pool, hides their UI slot and removes them from the list. The
    /// drop-off is deactivated and the speed raised unless the other passenger shares the
    /// destination.
    /// </summary>
    public void ReleaseCustomer(Customer customer)
    {
        int index = _customerList.IndexOf(customer);

        PoolController.Instance.ReturnPooledObject(PoolController.PoolType.Customer, customer.gameObject);

        _customerInfoDisplayRectTransformsList[index].gameObject.SetActive(false);
        _guidanceArrowGameObjectList[index].gameObject.SetActive(false);

        //If First Index Deactivate Next UI As The Remaining Customer Moves Down
        if (index == 0 && _customerInfoDisplayRectTransformsList[1].gameObject.activeSelf)
        {
            // With two passengers, removing slot 0 moves the other one down. Hiding slot 1 makes
            // Update set slot 0 up again with that passenger's icon.
            _customerInfoDisplayRectTransformsList[1].gameObject.SetActive(false);
            _guidanceArrowGameObjectList[1].gameObject.SetActive(false);
        }
        if (index == 0 && _guidanceArrowGameObjectList[1].gameObject.activeSelf)
        {
            _guidanceArrowGameObjectList[1].gameObject.SetActive(false);
        }

        //If There Are 2 Customers And Both Have The Same DestinationBuildingType
        if (_customerList.Count > 1 && _customerList[0].CustomerDestinationBuildingType == _customerList[1].CustomerDestinationBuildingType)
        {
            //Release Just The First One
            _customerList.RemoveAt(index);
            // The other passenger still needs this drop-off, so it stays active and the speed
            // multiplier isn't raised.
            return;
        }
        _customerList.RemoveAt(index);
        _worldController.DeactivateBuildingDropOff(customer.CustomerDestinationBuildingType);

        // Each release that deactivates a drop-off adds 0.1, so going from 1 to the cap of 3 takes
        // 20 such releases.
        _speedMultiplier += .1f;

        if (_speedMultiplier > _maxModifier)
        {
            _speedMultiplier = _maxModifier;
        }
    }
    /// <summary>
    /// Shows the equipped shop item's sprite. The saved int is cast to the shop item enum to look
    /// it up.
    /// </summary>
    public void UpdatePlayerSprite()
    {
        int spriteID = SaveGameController.Instance.SaveGameData.CurrentEquippedShopItem;
        // Throws if the dictionary has no entry for the saved item.
        _playerSpriteRenderer.sprite = AssetController.Instance.ShopItemAsset.ShopItemDictionary[(UIShop.ShopItemType)spriteID].Sprite;
    }
    /// <summary>
    /// Maps a passenger's destination type to its icon sprite. Types not listed return null.
    /// </summary>
    private Sprite GetCustomerInfoDisplaySprite(Customer customer)
    {
        if (customer.CustomerDestinationBuildingType == Building.BuildingType.Barber)
        {
            return AssetController.Instance.SpriteAsset.BarberIconSprite;
        }
        if (customer.CustomerDestinationBuildingType == Building.BuildingType.Cafe)
        {
            return AssetController.Instance.SpriteAsset.CafeIconSprite;
        }
        if (customer.CustomerDestinationBuildingType == Building.BuildingType.DrugStore)
        {
            return AssetController.Instance.SpriteAsset.DrugStoreIconSprite;
        }
        if (customer.CustomerDestinationBuildingType == Building.BuildingType.Gym)
        {
            return AssetController.Instance.SpriteAsset.GymIconSprite;
        }
        if (customer.CustomerDestinationBuildingType == Building.BuildingType.Mall)
        {
            return AssetController.Instance.SpriteAsset.MallIconSprite;
        }
        if (customer.CustomerDestinationBuildingType == Building.BuildingType.RepairShop)
        {
            return AssetController.Instance.SpriteAsset.RepairShopIconSprite;
        }

        return null;
    }
    /// <summary>
    /// Steers toward the first touch while a finger is down and stops the cab completely when none
    /// is.
    /// </summary>
    private void Move()
    {
        if (Input.touchCount > 0)
        {
            // A z of 10 is the distance from the camera at which the screen point becomes a world
            // point.
            Vector3 touchPosition = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10);
            Vector3 worldPosition = Camera.main.ScreenToWorldPoint(touchPosition);
            Vector2 currentDirection = (Vector2)worldPosition - _playerRigidbody2D.position;
            currentDirection.Normalize();
            // The z of the cross product is positive when the target is clockwise from the cab's
            // up. Aiming right while facing up gives (1·1 − 0·0) = 1.
            float rotationAmount = Vector3.Cross(currentDirection, transform.up).z;
            // That example gives -800, and a negative angular velocity turns clockwise toward the
            // touch. The turn rate shrinks as the cab lines up with the target.
            _playerRigidbody2D.angularVelocity = -rotationAmount * 800;
            _playerRigidbody2D.velocity = transform.up * _playerAcceleration;
            return;
        }
        else
        {
            // Without a touch the cab stops at once instead of coasting.
            _playerRigidbody2D.angularVelocity = 0;
            _playerRigidbody2D.velocity = Vector2.zero;
        }
    }
}
