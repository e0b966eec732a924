/*
 * Flashes an Image between its original sprite and an alternate sprite on a timer. Awake records
 * the Image's current sprite as the source. StartAnimation runs a coroutine that first waits the
 * start delay. Each cycle then creates two DOColor tweens whose completion callbacks swap to the
 * alternate sprite and back, and waits for both plus a pause. With _animateOnPause set, the waits
 * and tweens use unscaled time, and _animating stops StartAnimation from launching a second
 * coroutine until StopAnimation or OnDisable clears it.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
 
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
[DisallowMultipleComponent]
public class UIImageSpriteAnimator : MonoBehaviour
{
	#region Private Variables

	private Image _image;
	/// <summary>
	/// This is the sprite restored after each flash. It is captured in Awake and can be replaced
	/// with SetSourceSprite, which takes effect at the next swap back.
	/// </summary>
	private Sprite _sourceSprite;

	[SerializeField]
	private Sprite _animationSprite;

	[SerializeField]
	private bool _animateOnStart;

	[SerializeField]
	private bool _animateOnPause;

	private bool _animating;

	private Coroutine _animationCoroutine;

	[SerializeField]
	private Ease _ease = Ease.OutCubic;

	/// <summary>
	/// Range limits only the inspector slider. The delay is waited once, before the first cycle.
	/// </summary>
	[SerializeField, Range(0.5f, 20f)]
	private float _startDelay = 0.5f;

	[SerializeField]
	private float _duration = 0.2f;

	[SerializeField]
	private float _nextAnimationDelay = 1f;

	[SerializeField]
	private bool _repeat = true;

	#endregion

	#region Start / End

	private void Awake()
	{
		_image = GetComponent<Image>();
		_sourceSprite = _image.sprite;
	}

	private void Start()
	{
		if (_animateOnStart)
		{
			StartAnimation();
		}
	}

	private void OnDisable()
	{
		// Clears the guard so StartAnimation can launch a new coroutine once the object is enabled
		// again.
		_animating = false;
	}

	#endregion Start / End

	#region Animation

	[DisableInEditorMode]
	[Button("Start Animation")]
	public void StartAnimation()
	{
		if (_animating)
		{
			return;
		}

		_animationCoroutine = StartCoroutine(Animation());
		_animating = true;
	}

	[DisableInEditorMode]
	[Button("Stop Animation")]
	public void StopAnimation()
	{
		if (_animationCoroutine == null)
		{
			return;
		}

		// Tweens already created are not killed, so a cycle in progress still swaps back to the
		// source sprite.
		StopCoroutine(_animationCoroutine);
		_animating = false;
	}

	public void StopRepeating()
	{
		// The running loop finishes its current wait, leaves the loop and calls StopAnimation.
		_repeat = false;
	}

	#endregion

	#region Animation Scale

	public void SetAnimationSprite(Sprite newSprite)
	{
		_animationSprite = newSprite;
	}

	public void SetSourceSprite(Sprite newSprite)
	{
		_sourceSprite = newSprite;
	}

	#endregion

	#region Animations

	private void AnimationSprite()
	{
		_image.sprite = _animationSprite;
	}

	private void SourceSprite()
	{
		_image.sprite = _sourceSprite;
	}

	private IEnumerator Animation()
	{
		// Unscaled waits here, together with SetUpdate(true) on the tweens, let the flashes
		// continue while Time.timeScale is 0.
		if (_animateOnPause)
		{
			yield return new WaitForSecondsRealtime(_startDelay);
		}
		else
		{
			yield return new WaitForSeconds(_startDelay);
		}

		// With repeat off, exactly one cycle runs, the loop below is skipped, and the coroutine
		// ends by calling StopAnimation.
		if (_repeat == false)
		{
			// Both tweens fade the colour to white, and their OnComplete callbacks do the swaps.
			// With _duration 0.2 and _nextAnimationDelay 1, the animation sprite appears at 0.2 s,
			// the source returns at 0.4 s, and the next cycle starts at 1.4 s.
			_image.DOColor(Color.white, _duration)
				.SetEase(_ease)
				.OnComplete(AnimationSprite)
				.SetUpdate(_animateOnPause);

			_image.DOColor(Color.white, _duration)
				.SetEase(_ease)
				.OnComplete(SourceSprite)
				.SetDelay(_duration)
				.SetUpdate(_animateOnPause);

			if (_animateOnPause)
			{
				yield return new WaitForSecondsRealtime(_duration * 2 + _nextAnimationDelay);
			}
			else
			{
				yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
			}
		}

		while (_repeat)
		{
			_image.DOColor(Color.white, _duration)
				.SetEase(_ease)
				.OnComplete(AnimationSprite)
				.SetUpdate(_animateOnPause);

			_image.DOColor(Color.white, _duration)
				.SetEase(_ease)
				.OnComplete(SourceSprite)
				.SetDelay(_duration)
				.SetUpdate(_animateOnPause);

			if (_animateOnPause)
			{
				yield return new WaitForSecondsRealtime(_duration * 2 + _nextAnimationDelay);
			}
			else
			{
				yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
			}
		}

		StopAnimation();
	}

	#endregion
}
