/*
 * Shows and hides two on-screen promotions: a cross-promotion icon that opens another game's link,
 * and a remove-ads button that starts a purchase. Awake caches each widget's RectTransform, the
 * icon Image and its animator components, then builds the list of games that may be offered. The
 * Display methods depend on those caches, so they must run after Awake. Each Display slides its
 * widget in from an offscreen anchored position with DOTween and starts its animators. Each Hide
 * snaps the widget back offscreen, stops the animators and deactivates it. A cross-promotion click
 * adds the shown game to the saved ignore list, so that game is not offered again in later
 * sessions.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIMarketingController : SerializedMonoBehaviour
{
	#region Cross Promotion

	/// <summary>
	/// Picks the screen edge the icon slides in from. Each value has its own offscreen and onscreen
	/// anchored coordinates in DisplayCrossPromotion and HideCrossPromotion.
	/// </summary>
	public enum CrossPromotionType
	{
		Bottom,
		LeftSide,
		RightSide,
	}

	public enum CrossPromotionGameNameType
	{
		Guardian,
		Erebus,
		ClumsyClimber,
		ERacer,
		MegaHotFire,
		PastelPatisserie,
		FlippyFood,
	}

	/// <summary>
	/// Holds the game chosen by the last SetupCrossPromotion, together with its data below.
	/// CrossPromotionClicked ignores and opens this same entry, so the link matches the icon on
	/// screen.
	/// </summary>
	[TitleGroup("Cross Promotion")]
	[SerializeField]
	[ReadOnly]
	private CrossPromotionGameNameType _selectedCrossPromotionGameName;

	[SerializeField]
	[ReadOnly]
	private CrossPromotionGameData _selectedCrossPromotionGameData;

	/// <summary>
	/// Lists every game that can be promoted. Its keys seed the available list, so each name passed
	/// to the lookup in SetupCrossPromotion is present here.
	/// </summary>
	[SerializeField]
	public Dictionary<CrossPromotionGameNameType, CrossPromotionGameData> _crossPromotionGameDataDictionary;

	/// <summary>
	/// Holds the dictionary keys minus the saved ignore list. It shrinks by one entry on each
	/// click, and DisplayCrossPromotion shows nothing while it is empty.
	/// </summary>
	[SerializeField]
	[ReadOnly]
	private List<CrossPromotionGameNameType> _crossPromotionGameNameAvailableList;

	// Instance Variables & Cache

	[SerializeField]
	private CrossPromotionType _crossPromotionType;

	[SerializeField]
	private GameObject _crossPromotionGameObject;

	private RectTransform _crossPromotionRectTransform;

	private Image _crossPromotionIconImage;

	private TransformPunchScaleAnimator _uiCrossPromotionRectTransformPunchScaleAnimator;

	#endregion

	#region Remove Ads

	/// <summary>
	/// Picks the corner the remove-ads button enters from. Both corners slide to anchored position
	/// (0, 0).
	/// </summary>
	public enum RemoveAdsType
	{
		TopLeft,
		TopRight,
	}

	[TitleGroup("Remove Ads")]
	[SerializeField]
	private RemoveAdsType _removeAdsType = RemoveAdsType.TopRight;

	// Instance Variables & Cache

	[SerializeField]
	private GameObject _removeAdsGameObject;

	private RectTransform _removeAdsRectTransform;

	private TransformPunchScaleAnimator _uiRemoveAdsRectTransformPunchScaleAnimator;
	private TransformScaleAnimator _uiRemoveAdsRectTransformScaleAnimator;

	#endregion

	#region Instance

	public static UIMarketingController Instance;

	#endregion

	#region Awake / Start

	// Start is called before the first frame update
	void Start()
	{
		
	}
	 
	void Awake()
	{
		// Only the first instance to run Awake becomes Instance; a later one keeps its own caches
		// but does not replace the static reference.
		if (Instance == null)
		{
			Instance = this;
		}

		// Both widgets are activated here and stay active until one of the Hide methods
		// deactivates them.
		_crossPromotionGameObject.SetActive(true);
		_crossPromotionRectTransform = _crossPromotionGameObject.GetComponent<RectTransform>();
		// Requires a direct child named exactly "Icon Image" carrying an Image. Without it,
		// Transform.Find returns null and the GetComponent call throws.
		_crossPromotionIconImage = _crossPromotionRectTransform.Find("Icon Image").GetComponent<Image>();

		_uiCrossPromotionRectTransformPunchScaleAnimator = _crossPromotionGameObject.GetComponent<TransformPunchScaleAnimator>();

		// Reads the saved ignore list, so SaveGameController.Instance and its SaveGameData must
		// already exist when this Awake runs.
		SetupCrossPromotionGameNameAvailableList();

		_removeAdsGameObject.SetActive(true);
		_removeAdsRectTransform = _removeAdsGameObject.GetComponent<RectTransform>();

		_uiRemoveAdsRectTransformPunchScaleAnimator = _removeAdsGameObject.GetComponent<TransformPunchScaleAnimator>();
		// GetComponentInChildren checks the widget itself first, then its children, and returns
		// the first TransformScaleAnimator it finds.
		_uiRemoveAdsRectTransformScaleAnimator = _removeAdsGameObject.GetComponentInChildren<TransformScaleAnimator>();
	}

	#endregion

	#region Cross Promotion Methods

	[Button("Display Cross Promotion")]
	public void DisplayCrossPromotion()
	{
		// Do not display if Gameplay count is negative
		if (GameController.Instance.GamePlayCounter < 0)
		{
			return;
		}

		// Do not show cross promotion if list count is 0
		if (_crossPromotionGameNameAvailableList.Count <= 0)
		{
			return;
		}

		// The view event is sent only after both guards pass, so it counts actual displays.
		UnityAnalyticsController.Instance.TriggerEvent("UIMarketingCrossPromotionSaw");

		_crossPromotionRectTransform.gameObject.SetActive(true);

		// Chooses the game and sets its sprite before the slide begins. The empty-list guard above
		// keeps the random pick from running with no candidates.
		SetupCrossPromotion();

		if (_crossPromotionType == CrossPromotionType.Bottom)
		{
			// A zero-duration tween snaps the icon offscreen, then a 0.5 s OutBack tween slides it
			// in. Bottom moves from y = -85 to 24, RightSide from x = 85 to -8, and LeftSide from
			// x = -85 to 8.
			_crossPromotionRectTransform.DOAnchorPosY(-85, 0f).SetEase(Ease.OutBack);
			_crossPromotionRectTransform.DOAnchorPosY(24, 0.5f).SetEase(Ease.OutBack);
		}
		else if (_crossPromotionType == CrossPromotionType.RightSide)
		{
			_crossPromotionRectTransform.DOAnchorPosX(85, 0f).SetEase(Ease.OutBack);
			_crossPromotionRectTransform.DOAnchorPosX(-8, 0.5f).SetEase(Ease.OutBack);
		}
		else if (_crossPromotionType == CrossPromotionType.LeftSide)
		{
			_crossPromotionRectTransform.DOAnchorPosX(-85, 0f).SetEase(Ease.OutBack);
			_crossPromotionRectTransform.DOAnchorPosX(8, 0.5f).SetEase(Ease.OutBack);
		}
 
		_uiCrossPromotionRectTransformPunchScaleAnimator.StartAnimation();
	}

	[Button("Hide Cross Promotion")]
	public void HideCrossPromotion()
	{
		// Uses the same offscreen coordinates that Display starts from, with zero duration, so the
		// icon is parked there before it is deactivated.
		if (_crossPromotionType == CrossPromotionType.Bottom)
		{
			_crossPromotionRectTransform.DOAnchorPosY(-85, 0f).SetEase(Ease.Linear);
		}
		else if (_crossPromotionType == CrossPromotionType.RightSide)
		{
			_crossPromotionRectTransform.DOAnchorPosX(85, 0f).SetEase(Ease.Linear);
		}
		else if (_crossPromotionType == CrossPromotionType.LeftSide)
		{
			_crossPromotionRectTransform.DOAnchorPosX(-85, 0f).SetEase(Ease.Linear);
		}

		_uiCrossPromotionRectTransformPunchScaleAnimator.StopAnimation();

		_crossPromotionRectTransform.gameObject.SetActive(false);
	}

	// UI Marketing Cross Promotion Button On Click
	public void CrossPromotionClicked()
	{
		AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

		// Removing the name keeps this session from picking it again. Adding it to the saved
		// ignore list keeps SetupCrossPromotionGameNameAvailableList from offering it after a
		// restart.
		_crossPromotionGameNameAvailableList.Remove(_selectedCrossPromotionGameName);
		SaveGameController.Instance.SaveGameData.CrossPromotionGameNameIgnoreList.Add(_selectedCrossPromotionGameName);
		SaveGameController.Instance.SaveGame();

		UnityAnalyticsController.Instance.TriggerEvent("UIMarketingCrossPromotionClicked");

		// Android and the Windows editor open the Android link, iPhone opens the iOS link, and
		// Windows Store players also use the Android link. Any other platform only logs an error,
		// but the game is already ignored and the widget is still hidden.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
		{
			Application.OpenURL(_selectedCrossPromotionGameData.AndroidURL);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL(_selectedCrossPromotionGameData.IOSURL);
		}
		else if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
		{
			Application.OpenURL(_selectedCrossPromotionGameData.AndroidURL);
		}
		else
		{
			Debug.LogError("UI Marketing Cross Promotion - Platform not supported!");
		}

		HideCrossPromotion();
	}

	public void CheckUIMarketingControllerBeforePublish()
	{
		// This check only logs and returns. It reports an empty dictionary, or the first entry
		// with no sprite or an empty link, so at most one error appears per call.
		if(_crossPromotionGameDataDictionary.Count <= 0)
		{
			Debug.LogError("Build Error - UI Marketing Cross Promotion Game Dictionary is empty.\nWill fail publish build.");
			return;
		}

		for (int i = 0; i < _crossPromotionGameDataDictionary.Count; i++)
		{
			// ElementAt indexes the dictionary's enumeration order, so over the loop each key is
			// checked once.
			var item = _crossPromotionGameDataDictionary.ElementAt(i);
			var itemKey = item.Key;
	 
			if (_crossPromotionGameDataDictionary[itemKey].Sprite == null || _crossPromotionGameDataDictionary[itemKey].AndroidURL == string.Empty || _crossPromotionGameDataDictionary[itemKey].IOSURL == string.Empty)
			{
				Debug.LogError("Build Error - UI Marketing Cross Promotion Game Data has an empty field in the dictionary.\nWill fail publish build.");
				return;
			}

		}
	}

	#endregion

	#region UI Marketing Remove Ads

	[Button("Display Remove Ads")]
	public void DisplayRemoveAds()
	{
		// Do not display if the platform is Windows Store
		if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
		{
			return;
		}

		// Do not display if Ads are OFF
		if (SaveGameController.Instance.SaveGameData.AdsEnabled == false)
		{
			return;
		}

		// Do not display if no internet connection
		if (GameController.Instance.CheckInternetAvailability() == false)
		{
			return;
		}

		// Do not display if Gameplay count is negative
		if (GameController.Instance.GamePlayCounter < 0)
		{
			return;
		}

		// Sent only once all four guards pass.
		UnityAnalyticsController.Instance.TriggerEvent("UIMarketingRemoveAdsSaw");

		_removeAdsRectTransform.gameObject.SetActive(true);

		if (_removeAdsType == RemoveAdsType.TopLeft)
		{
			// TopLeft snaps instantly to (-85, 85) and TopRight to (85, 85). Both then slide to
			// (0, 0) over 0.5 s with OutBack.
			_removeAdsRectTransform.DOAnchorPos(new Vector2(-85, 85), 0f).SetEase(Ease.OutBack);
			_removeAdsRectTransform.DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutBack);
		}
		else if (_removeAdsType == RemoveAdsType.TopRight)
		{
			_removeAdsRectTransform.DOAnchorPos(new Vector2(85, 85), 0f).SetEase(Ease.OutBack);
			_removeAdsRectTransform.DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutBack);
		}

		// Starts both animators that HideRemoveAds later stops.
		_uiRemoveAdsRectTransformPunchScaleAnimator.StartAnimation();
		_uiRemoveAdsRectTransformScaleAnimator.StartAnimation();
	}

	[Button("Hide Remove Ads")]
	public void HideRemoveAds()
	{
		// Snaps back to the corner that Display starts from, then deactivates the button.
		if (_removeAdsType == RemoveAdsType.TopLeft)
		{
			_removeAdsRectTransform.DOAnchorPos(new Vector2(-85, 85), 0f).SetEase(Ease.Linear);
		}
		else if (_removeAdsType == RemoveAdsType.TopRight)
		{
			_removeAdsRectTransform.DOAnchorPos(new Vector2(85, 85), 0f).SetEase(Ease.Linear);
		}

		_uiRemoveAdsRectTransformPunchScaleAnimator.StopAnimation();
		_uiRemoveAdsRectTransformScaleAnimator.StopAnimation();

		_removeAdsRectTransform.gameObject.SetActive(false);
	}

	public void RemoveAdsClicked()
	{
		AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

		UnityAnalyticsController.Instance.TriggerEvent("UIMarketingRemoveAdsClicked");
		// The button is hidden directly after BuyNoAdsProduct is called, with no check of its
		// outcome here.
		IAPController.Instance.BuyNoAdsProduct();

		HideRemoveAds();
	}

	#endregion UI Marketing Remove Ads

	// Hide All UI Marketing Promotions
	public void HideAll()
	{
		// Each Hide call parks its widget offscreen, stops its animators and deactivates it, even
		// if the widget was never displayed.
		HideCrossPromotion();
		HideRemoveAds();
	}

	public void SetupCrossPromotionGameNameAvailableList()
	{
		// Rebuilds the list from scratch: every key is added, then each saved ignore entry is
		// removed. For example, keys Guardian, Erebus and FlippyFood with ignore list Erebus leave
		// Guardian and FlippyFood. Ignore entries that are not in the list leave it unchanged.
		_crossPromotionGameNameAvailableList.Clear();

		for (int i = 0; i < _crossPromotionGameDataDictionary.Count; i++)
		{
			var item = _crossPromotionGameDataDictionary.ElementAt(i);
			var itemKey = item.Key;

			_crossPromotionGameNameAvailableList.Add(itemKey);
		}

		for (int i = 0; i < SaveGameController.Instance.SaveGameData.CrossPromotionGameNameIgnoreList.Count; i++)
		{
			_crossPromotionGameNameAvailableList.Remove(SaveGameController.Instance.SaveGameData.CrossPromotionGameNameIgnoreList[i]);
		}
	}

	private void SetupCrossPromotion()
	{
		// The available list holds only dictionary keys, so the lookup below finds an entry for
		// whichever name is picked.
		CrossPromotionGameNameType randomCrossPromotionGameName = _crossPromotionGameNameAvailableList.GetRandomItem();

		_selectedCrossPromotionGameName = randomCrossPromotionGameName;
		_selectedCrossPromotionGameData = _crossPromotionGameDataDictionary[randomCrossPromotionGameName];

		_crossPromotionIconImage.sprite = _selectedCrossPromotionGameData.Sprite;
	}
}
