/*
 * Routes every screen change for the menu and gameplay UI. It caches one component per panel,
 * keeps a stack of the active screen, and for each requested transition decides which panel to
 * hide and which to show, based on the screen currently active. The panels shown here call PushUI
 * from their Display and PopUI from their Hide, which keeps _activeUI, _previousUI and the stack
 * matched to what is visible. UIHide is the common back action, reached from the Escape key
 * through UIBackground and from the countdown when it ends. SetUIBackgroundToPreviousUI moves the
 * shared background overlay between panels.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIController : MonoBehaviour
{
    /// <summary>
    /// Names each screen. These values are what the stack holds and what every transition method
    /// switches on. Display is the base entry pushed in Awake, before any real panel is shown.
    /// </summary>
    public enum UIType
    {
        Display,
        Game,
        MainMenu,
        Options,
        Credits,
        Shop,
        IAPShop,
        Mission,
        Pause,
        GameContinue,
        GameOver,
        Tutorial,
        Countdown,
        RateGame,
        Confirm,
        Info        
    }

    /// <summary>
    /// When set, Awake makes sure the canvas has an enabled RectMask2D, adding one if it is
    /// missing, so content is clipped to the canvas rectangle.
    /// </summary>
    [SerializeField] private bool _enableRectMask;
    private Canvas _uiCanvas;
    public Canvas UICanvas { get { return _uiCanvas; } }
    [SerializeField] private GameObject _uiBackgroundGO;
    public GameObject UIBackgroundGO { get { return _uiBackgroundGO; } }

    /// <summary>
    /// Screen history: Awake pushes Display as the bottom entry, panels push when shown and pop
    /// when hidden. After PushUI or PopUI the top always equals _activeUI.
    /// </summary>
    private Stack<UIType> _uiStack = new Stack<UIType>();
    public Stack<UIType> UIStack { get { return _uiStack; } }

    [ReadOnly] [SerializeField] private UIType _activeUI = UIType.Display;
    public UIType ActiveUI { get { return _activeUI; } }

    /// <summary>
    /// Screen that was active just before the last PushUI. PopUI leaves it unchanged, so after
    /// pushing Options over MainMenu and popping, it still reads MainMenu.
    /// </summary>
    [ReadOnly] [SerializeField] private UIType _previousUI;
    public UIType PreviousUI { get { return _previousUI; } }

    /// <summary>
    /// Screen that was active when the last PopUI ran, meaning the one just closed.
    /// </summary>
    [ReadOnly] [SerializeField] private UIType _previouslyUsedUI;
    public UIType PreviouslyUsedUI { get { return _previouslyUsedUI; } }
    
    /// <summary>
    /// Gate checked first in UIHide. While it is false, back presses and the countdown's automatic
    /// close do nothing.
    /// </summary>
    [ReadOnly] [SerializeField] private bool _uiHideEnabled = true;
    public bool UIHideEnabled { get { return _uiHideEnabled; } }

    // User Interfaces.
    [SerializeField] private FirstUIType _firstUI;
    /// <summary>
    /// Screen that Start opens and the editor button leaves visible. Only these two have a
    /// transition from Display.
    /// </summary>
    private enum FirstUIType
    {
        MainMenu,
        Game
    };
    /// <summary>
    /// When true, Awake hides every UIAnimator in the scene and shows only the first UI before
    /// anything else in Awake runs.
    /// </summary>
    [SerializeField] private bool _hideAllExceptFirstUIOnLaunch;
    private UIGame _uiGame;
    private UIMainMenu _uiMainMenu;
    private UIOptions _uiOptions;
    private UICredits _uiCredits;
    private UIShop _uiShop;
    private UIIAPShop _uiIapShop;
    private UIMission _uiMission;
    private UIPause _uiPause;
    private UIGameContinue _uiGameContinue;
    private UIGameOver _uiGameOver;
    private UITutorial _uiTutorial;
    private UICountdown _uiCountdown;
    private UIRateGame _uiRateGame;
    private UIConfirm _uiConfirm;
    private UIInfo _uiInfo;

    private void Awake()
    {
        // Runs before the panel references below are cached. It finds the panels itself, so it
        // does not depend on them.
        HideAllUIExceptFirstUIOnLaunch();

        _uiCanvas = GetComponentInChildren<Canvas>();
        // worldCamera is used when the canvas renders in camera or world space, so the canvas is
        // bound to the main camera here.
        _uiCanvas.worldCamera = Camera.main;

        // User Interfaces.
        _uiGame = FindObjectOfType<UIGame>();
        // Each lookup takes the first active instance of that panel type. The transition methods
        // below assume every one was found.
        _uiMainMenu = FindObjectOfType<UIMainMenu>();
        _uiOptions = FindObjectOfType<UIOptions>();
        _uiCredits = FindObjectOfType<UICredits>();
        _uiShop = FindObjectOfType<UIShop>();
        _uiIapShop = FindObjectOfType<UIIAPShop>();
        _uiMission = FindObjectOfType<UIMission>();
        _uiPause = FindObjectOfType<UIPause>();
        _uiGameContinue = FindObjectOfType<UIGameContinue>();
        _uiGameOver = FindObjectOfType<UIGameOver>();
        _uiTutorial = FindObjectOfType<UITutorial>();
        _uiCountdown = FindObjectOfType<UICountdown>();
        _uiRateGame = FindObjectOfType<UIRateGame>();
        _uiConfirm = FindObjectOfType<UIConfirm>();
        _uiInfo = FindObjectOfType<UIInfo>();

        if(_enableRectMask)
        {
            // Reuses an existing mask instead of adding a second one.
            if (_uiCanvas.GetComponent<RectMask2D>() == null)
            {
                _uiCanvas.gameObject.AddComponent<RectMask2D>();                
            }
            else
            {
                _uiCanvas.GetComponent<RectMask2D>().enabled = true;
            }
        }

        // Seeds the stack with Display, so the first real panel is pushed on top of it and closing
        // that panel returns to Display instead of emptying the stack.
        PushUI(UIType.Display);
    }

    private void Start()
    {
        // A save flagged as Hacked puts the info panel into its Hacked state. Update also ignores
        // Escape in this case.
        if (SaveGameController.Instance.Hacked)
        {
            _uiInfo.Hacked();
        }

        // This sends a GameLaunch event to the server after the game has been fully loaded.
        UnityAnalyticsController.Instance.TriggerEvent("GameLaunch");


        // _activeUI is still Display at this point, so UIMainMenu and UIGame take their Display
        // branch and show the chosen panel without a background.
        switch (_firstUI)
        {
            case FirstUIType.MainMenu:
                UIMainMenu();
                break;
            case FirstUIType.Game:
                UIGame();
                break;
            default:
                break;
        }
    }

    private void Update()
    {
        // Unity reports the Android back button as Escape, so this acts as the device back action.
        // iPhone builds skip it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return;
            }

            if (SaveGameController.Instance.Hacked)
            {
                return;
            }

            // The overlays that UIBackground ignores cannot be closed this way.
            UIBackground();
        }
    }

    /// <summary>
    /// Editor helper that Awake also calls. It hides every panel through its UIAnimator, then shows
    /// the chosen first panel. It uses FindObjectOfType instead of the cached fields because those
    /// are only filled later in Awake.
    /// </summary>
    [DisableInPlayMode]
    [Button("Hide All UI Except First UI")]
    public void HideAllUIExceptFirstUI()
    {
        HideAllUI();

        switch (_firstUI)
        {
            case FirstUIType.MainMenu:                
                UIMainMenu displayMainMenu = FindObjectOfType<UIMainMenu>();
                UIAnimator uiAnimatorMainMenu = displayMainMenu.GetComponent<UIAnimator>();
                uiAnimatorMainMenu.DisplayUI();
                break;
            case FirstUIType.Game:
                UIGame displayUIGame = FindObjectOfType<UIGame>();
                UIAnimator uiAnimatorGame = displayUIGame.GetComponent<UIAnimator>();
                uiAnimatorGame.DisplayUI();
                break;
            default:
                break;
        }
    }

    public void HideAllUIExceptFirstUIOnLaunch()
    {
        if (!_hideAllExceptFirstUIOnLaunch)
        {
            return;
        }

        HideAllUIExceptFirstUI();
    }

    /// <summary>
    /// Switches the canvas to scale with screen size against the given reference. A match of 0.5
    /// weighs width and height equally: a 1080x1920 reference on a 2160x1920 screen scales by about
    /// 1.41, the geometric mean of 2 and 1.
    /// </summary>
    public void SetCanvasScalerReferenceResolution(int width, int height)
    {
       CanvasScaler canvasScaler = GetComponentInChildren<CanvasScaler>();
       canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
       canvasScaler.referenceResolution = new Vector2(width, height);
       canvasScaler.matchWidthOrHeight = 0.5f;
    }

    /// <summary>
    /// Calls HideUI on every active UIAnimator in the scene, including panels that are not cached
    /// in this class.
    /// </summary>
    [DisableInPlayMode]
    [Button("Hide All UI")]
    public void HideAllUI()
    {
        UIAnimator[] animator = FindObjectsOfType<UIAnimator>();
        for (int i = 0; i < animator.Length; i++)
        {
            animator[i].HideUI();
        }
    }

    /// <summary>
    /// Records the current screen as previous, then makes activeUI the new top. Pushing the same
    /// type twice stores it twice.
    /// </summary>
    public void PushUI(UIType activeUI)
    {
        _previousUI = _activeUI;
        _uiStack.Push(activeUI);
        _activeUI = activeUI;
    }

    /// <summary>
    /// Marks the closing screen as previously used, removes the top and makes the entry beneath it
    /// active. Stack Pop and Peek throw InvalidOperationException on an empty stack, so the Display
    /// entry must not be popped.
    /// </summary>
    public void PopUI()
    {
        _previouslyUsedUI = _activeUI;
        _uiStack.Pop();
        _activeUI = _uiStack.Peek();
    }

    /// <summary>
    /// Opens gameplay from one of four screens. Leaving an overlay (GameContinue or GameOver)
    /// passes true, so that overlay's background is hidden as well; leaving MainMenu passes false.
    /// From any other screen it only logs, after the click sound has already played.
    /// </summary>
    public void UIGame()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Display:
                _uiGame.Display(false);
                break;
            case UIType.MainMenu:
                _uiMainMenu.Hide(false);
                _uiGame.Display(false);
                break;
            case UIType.GameContinue:
                _uiGameContinue.Hide(true);
                _uiGame.Display(false);
                break;
            case UIType.GameOver:
                _uiGameOver.Hide(true);
                _uiGame.Display(false);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Returns to the main menu. From Pause or GameOver, both the overlay and the game panel are
    /// hidden before the menu shows. With Info active nothing happens and nothing is logged.
    /// </summary>
    public void UIMainMenu()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Display:
                _uiMainMenu.Display(false);
                break;
            case UIType.Options:
                _uiOptions.Hide(false);
                _uiMainMenu.Display(false);
                break;
            case UIType.Pause:
                _uiPause.Hide(true);
                _uiGame.Hide(false);
                _uiMainMenu.Display(false);
                break;
            case UIType.GameOver:
                _uiGameOver.Hide(true);
                _uiGame.Hide(false);
                _uiMainMenu.Display(false);
                break;
            case UIType.Info:
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Options, Credits, Shop and Mission open only from MainMenu, which is hidden first. IAPShop
    /// opens only from Shop.
    /// </summary>
    public void UIOptions()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.MainMenu:
                _uiMainMenu.Hide(false);
                _uiOptions.Display(false);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    public void UICredits()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.MainMenu:
                _uiMainMenu.Hide(false);
                _uiCredits.Display(false);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    public void UIShop()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.MainMenu:
                _uiMainMenu.Hide(false);
                _uiShop.Display(false);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    public void UIIAPShop()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Shop:
                _uiShop.Hide(false);
                _uiIapShop.Display(false);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    public void UIMission()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.MainMenu:
                _uiMainMenu.Hide(false);
                _uiMission.Display(false);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Pause, GameContinue and GameOver open with their background and only while Game is active.
    /// The inspector buttons appear only in play mode, where the cached references exist.
    /// </summary>
    [HideInEditorMode]
    [Button("Display UI Pause")]
    public void UIPause()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Game:
                _uiPause.Display(true);
                break;            
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    [HideInEditorMode]
    [Button("Display UI Game Continue")]
    public void UIGameContinue()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Game:
                _uiGameContinue.Display(true);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    [HideInEditorMode]
    [Button("Display UI Game Over")]
    public void UIGameOver()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Game:
                _uiGameOver.Display(true);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Unlike the other openers, this method and the next two play no click sound. The tutorial
    /// shows with its background.
    /// </summary>
    public void UITutorial()
    {
        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Game:
                _uiTutorial.Display(true);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Reached through UICountdown's CountdownGamePlay or CountdownAnywhere. It acts only over Game
    /// and shows without a background.
    /// </summary>
    public void UICountdown()
    {
        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Game:
                _uiCountdown.Display(false);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// The rating prompt can open over MainMenu, Credits or GameOver, always with a background.
    /// </summary>
    public void UIRateGame()
    {
        switch (_activeUI) // Switch from the before active UI
        {
            case UIType.MainMenu:
                _uiRateGame.Display(true);
                break;
            case UIType.Credits:
                _uiRateGame.Display(true);
                break;
            case UIType.GameOver:
                _uiRateGame.Display(true);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// The confirm dialog opens over eight screens. It is refused over Display, Pause,
    /// GameContinue, Tutorial, Countdown, RateGame, Info and Confirm itself.
    /// </summary>
    public void UIConfirm()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Game:
                _uiConfirm.Display(true);
                break;
            case UIType.MainMenu:
                _uiConfirm.Display(true);
                break;
            case UIType.Options:
                _uiConfirm.Display(true);
                break;
            case UIType.Credits:
                _uiConfirm.Display(true);
                break;
            case UIType.Shop:
                _uiConfirm.Display(true);
                break;
            case UIType.IAPShop:
                _uiConfirm.Display(true);
                break;
            case UIType.Mission:
                _uiConfirm.Display(true);
                break;
            case UIType.GameOver:
                _uiConfirm.Display(true);
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Info can also open over Display, before any menu is shown. With Confirm active the request
    /// is dropped without a log.
    /// </summary>
    public void UIInfo()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the before active UI.
        {
            case UIType.Display:
                _uiInfo.Display(true);
                break;
            case UIType.Game:
                _uiInfo.Display(true);
                break;
            case UIType.MainMenu:
                _uiInfo.Display(true);
                break;
            case UIType.Options:
                _uiInfo.Display(true);
                break;
            case UIType.Credits:
                _uiInfo.Display(true);
                break;
            case UIType.Shop:
                _uiInfo.Display(true);
                break;
            case UIType.IAPShop:
                _uiInfo.Display(true);
                break;
            case UIType.GameOver:
                _uiInfo.Display(true);
                break;
            case UIType.Confirm:
                break;
            default:
                Debug.Log("The display for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Filters the back action. The six overlays listed ignore it, and every other screen goes to
    /// UIHide. Those overlays still have UIHide branches, used when code calls UIHide directly, as
    /// the countdown does when it finishes.
    /// </summary>
    public void UIBackground()
    {
        switch (_activeUI) // Switch from the active to current UI state.
        {
            case UIType.Pause:
                break;
            case UIType.GameContinue:
                break;
            case UIType.GameOver:
                break;
            case UIType.Tutorial:
                break;
            case UIType.Countdown:
                break;
            case UIType.RateGame:
                break;
            default:
                UIHide();
                break;
        }
    }

    /// <summary>
    /// EnableUIHide and DisableUIHide set the gate that UIHide checks before anything else.
    /// </summary>
    public void EnableUIHide()
    {
        _uiHideEnabled = true;
    }

    public void DisableUIHide()
    {
        _uiHideEnabled = false;
    }

    /// <summary>
    /// Closes or steps back from the active screen through the matching panel's Hide or Display,
    /// which in the panels shown here also pops or pushes the stack. When hiding is disabled it
    /// returns before the click sound.
    /// </summary>
    public void UIHide()
    {
        if (!_uiHideEnabled)
        {
            return;
        }

        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        switch (_activeUI) // Switch from the active to current UI state.
        {
            case UIType.Game:
                // Back during gameplay opens the pause overlay instead of leaving the game.
                _uiPause.Display(true);
                break;
            case UIType.MainMenu:
                // Back on the main menu hands over to the confirm panel's quit action.
                _uiConfirm.QuitApplication();
                break;
            case UIType.Options:
                _uiOptions.Hide(false);
                _uiMainMenu.Display(false);
                break;
            case UIType.Credits:
                _uiCredits.Hide(false);
                _uiMainMenu.Display(false);
                break;
            case UIType.Shop:
                _uiShop.Hide(false);
                _uiMainMenu.Display(false);
                break;
            case UIType.IAPShop:
                _uiIapShop.Hide(false);
                _uiShop.Display(false);
                break;
            case UIType.Mission:
                _uiMission.Hide(false);
                _uiMainMenu.Display(false);
                break;
            case UIType.Pause:
                // Pause is hidden first because UICountdown opens only while Game is active. The
                // countdown then appears only if it is enabled for gameplay.
                _uiPause.Hide(true);
                _uiCountdown.CountdownGamePlay();
                break;
            case UIType.GameContinue:
                _uiGameContinue.Hide(true);
                break;
            case UIType.GameOver:
                // Leaving GameOver goes through UIGame, which hides the overlay together with its
                // background and shows the game.
                UIGame();
                break;
            case UIType.Tutorial:
                _uiTutorial.Hide(true);
                break;
            case UIType.Countdown:
                _uiCountdown.Hide(false);
                break;
            case UIType.RateGame:
                // In the Hide methods shown here, false keeps the background and reparents it to
                // the previous screen, while true animates it out. A prompt over another overlay,
                // such as _previousUI being Pause, keeps the background for that overlay; over a
                // plain screen it is hidden. Confirm and Info below follow the same rule, each
                // leaving itself out of its own list.
                if (_previousUI == UIType.Pause)
                {
                    _uiRateGame.Hide(false);
                }
                else if (_previousUI == UIType.GameOver)
                {
                    _uiRateGame.Hide(false);
                }
                else if (_previousUI == UIType.Tutorial)
                {
                    _uiRateGame.Hide(false);
                }
                else if (_previousUI == UIType.Confirm)
                {
                    _uiRateGame.Hide(false);
                }
                else if (_previousUI == UIType.Info)
                {
                    _uiRateGame.Hide(false);
                }
                else
                {
                    _uiRateGame.Hide(true);
                }
                break;
            case UIType.Confirm:
                if (_previousUI == UIType.Pause)
                {
                    _uiConfirm.Hide(false);
                }
                else if (_previousUI == UIType.GameOver)
                {
                    _uiConfirm.Hide(false);
                }
                else if (_previousUI == UIType.Tutorial)
                {
                    _uiConfirm.Hide(false);
                }
                else if (_previousUI == UIType.RateGame)
                {
                    _uiConfirm.Hide(false);
                }
                else if (_previousUI == UIType.Info)
                {
                    _uiConfirm.Hide(false);
                }
                else
                {
                    _uiConfirm.Hide(true);
                }
                break;
            case UIType.Info:
                if (_previousUI == UIType.Pause)
                {
                    _uiInfo.Hide(false);
                }
                else if (_previousUI == UIType.GameOver)
                {
                    _uiInfo.Hide(false);
                }
                else if (_previousUI == UIType.Tutorial)
                {
                    _uiInfo.Hide(false);
                }
                else if (_previousUI == UIType.RateGame)
                {
                    _uiInfo.Hide(false);
                }
                else if (_previousUI == UIType.Confirm)
                {
                    _uiInfo.Hide(false);
                }
                else
                {
                    _uiInfo.Hide(true);
                }
                break;
            default:
                Debug.Log("The hide for this UI is not implemented yet...");
                break;
        }
    }

    /// <summary>
    /// Disables only the Button component, so the background is still drawn but clicks on it no
    /// longer reach its listeners.
    /// </summary>
    public void RemoveUIBackgroundButtonListeners() // Some UI's need the background, dont disable the uibackgroundgameobject.
    {
        _uiBackgroundGO.GetComponent<Button>().enabled = false;        
    }

    /// <summary>
    /// Moves the shared background under the previous screen's panel and makes it the first
    /// sibling, so it draws behind that panel's other children. Panels call this from Hide(false)
    /// before PopUI, while _previousUI still names the screen underneath; Credits opened from
    /// MainMenu puts it back under the main menu. Display has no panel, so the background stays
    /// where it is.
    /// </summary>
    public void SetUIBackgroundToPreviousUI()
    {
        if (_previousUI == UIType.Display)
        {
            return;
        }

        Transform parent = null;

        switch (_previousUI)
        {
            case UIType.Game:
                parent = _uiGame.transform;
                break;
            case UIType.MainMenu:
                parent = _uiMainMenu.transform;
                break;
            case UIType.Options:
                parent = _uiOptions.transform;
                break;
            case UIType.Credits:
                parent = _uiCredits.transform;
                break;
            case UIType.Shop:
                parent = _uiShop.transform;
                break;
            case UIType.IAPShop:
                parent = _uiIapShop.transform;
                break;
            case UIType.Mission:
                parent = _uiMission.transform;
                break;
            case UIType.Pause:
                parent = _uiPause.transform;
                break;
            case UIType.GameContinue:
                parent = _uiGameContinue.transform;
                break;
            case UIType.GameOver:
                parent = _uiGameOver.transform;
                break;
            case UIType.Tutorial:
                parent = _uiTutorial.transform;
                break;
            case UIType.Countdown:
                parent = _uiCountdown.transform;
                break;
            case UIType.RateGame:
                parent = _uiRateGame.transform;
                break;
            case UIType.Confirm:
                parent = _uiConfirm.transform;
                break;
            case UIType.Info:
                parent = _uiInfo.transform;
                break;
            // Every other current value has a case. If this branch runs, parent stays null and
            // SetParent below moves the background to the scene root.
            default:
                Debug.Log("The UI background previous UI is not implemented yet...");
                break;
        }

        _uiBackgroundGO.transform.SetParent(parent);
        _uiBackgroundGO.transform.SetAsFirstSibling();
    }
}
