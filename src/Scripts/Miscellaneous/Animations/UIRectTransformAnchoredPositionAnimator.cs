/*
 * Moves a RectTransform's anchored position out and back on a timer. Awake records the starting
 * anchored position. StartAnimation runs a coroutine that waits the start delay, and then each
 * cycle creates two DOAnchorPos tweens, the second delayed by _duration so it begins when the
 * first arrives, and waits 2 × _duration plus a pause. _positionType decides whether
 * _animationPosition is an offset from the start or an absolute target. With _animateOnPause set,
 * the waits and tweens use unscaled time, and _animating stops a second coroutine from starting
 * until StopAnimation or OnDisable clears it.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class UIRectTransformAnchoredPositionAnimator : MonoBehaviour
{
	// Animation starting position type.
	public enum PositionType
	{
		/// <summary>
		/// FromCurrentPosition adds _animationPosition to the start as an offset.
		/// ToAnimationPosition moves to _animationPosition itself.
		/// </summary>
		FromCurrentPosition, ToAnimationPosition
	}

	#region Private Variables

	private RectTransform _rectTransform;

	[DisableInPlayMode]
	[SerializeField]
	private PositionType _positionType;

	/// <summary>
	/// Captured once in Awake, so each cycle returns to this point even if the layout later moves
	/// the element.
	/// </summary>
	private Vector2 _sourcePosition;

	/// <summary>
	/// With FromCurrentPosition, the default zero offset produces no movement. With
	/// ToAnimationPosition, it sends the element to anchored (0, 0).
	/// </summary>
	[SerializeField]
	private Vector2 _animationPosition = Vector2.zero;

	[SerializeField]
	private bool _animateOnStart;

	[SerializeField]
	private bool _animateOnPause;

	private bool _animating;

	private Coroutine _animationCoroutine;

	[SerializeField]
	private Ease _ease = Ease.OutSine;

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
		_rectTransform = GetComponent<RectTransform>();
		_sourcePosition = _rectTransform.anchoredPosition;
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

		// Tweens already created are not killed, so a cycle in progress still returns the element
		// to its start.
		StopCoroutine(_animationCoroutine);
		_animating = false;
	}

	#endregion

	#region Animations

	private IEnumerator Animation()
	{
		// Unscaled waits here, together with SetUpdate(true) on the tweens, keep the motion
		// running while Time.timeScale is 0.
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
		if(_repeat == false)
		{
			if (_positionType == PositionType.FromCurrentPosition)
			{
				// For a start of (100, 50) and _animationPosition (0, 10), the element moves to
				// (100, 60) over _duration and back to (100, 50) over the next _duration.
				Vector2 positionOffsetFromCurrentPosition = _sourcePosition;
				positionOffsetFromCurrentPosition.x += _animationPosition.x;
				positionOffsetFromCurrentPosition.y += _animationPosition.y;

				_rectTransform.DOAnchorPos(positionOffsetFromCurrentPosition, _duration)
					.SetEase(_ease)
					.SetUpdate(_animateOnPause);

				_rectTransform.DOAnchorPos(_sourcePosition, _duration)
					.SetEase(_ease)
					.SetDelay(_duration)
					.SetUpdate(_animateOnPause);
			}
			else if (_positionType == PositionType.ToAnimationPosition)
			{
				// With the same values, the element moves to (0, 10) and then back to (100, 50).
				_rectTransform.DOAnchorPos(_animationPosition, _duration)
					.SetEase(_ease)
					.SetUpdate(_animateOnPause);

				_rectTransform.DOAnchorPos(_sourcePosition, _duration)
					.SetEase(_ease)
					.SetDelay(_duration)
					.SetUpdate(_animateOnPause);
			}

			// Waits out both legs plus the pause. With the defaults, 0.2 × 2 + 1 = 1.4 s passes
			// between cycle starts.
			if (_animateOnPause)
			{
				yield return new WaitForSecondsRealtime(_duration * 2 + _nextAnimationDelay);
			}
			else
			{
				yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
			}
		}

		// This class's code never changes _repeat, so once started the loop ends only when its
		// coroutine is stopped.
		while (_repeat)
		{
			if (_positionType == PositionType.FromCurrentPosition)
			{
				Vector2 positionOffsetFromCurrentPosition = _sourcePosition;
				positionOffsetFromCurrentPosition.x += _animationPosition.x;
				positionOffsetFromCurrentPosition.y += _animationPosition.y;

				_rectTransform.DOAnchorPos(positionOffsetFromCurrentPosition, _duration)
					.SetEase(_ease)
					.SetUpdate(_animateOnPause);

				_rectTransform.DOAnchorPos(_sourcePosition, _duration)
					.SetEase(_ease)
					.SetDelay(_duration)
					.SetUpdate(_animateOnPause);
			}
			else if (_positionType == PositionType.ToAnimationPosition)
			{
				_rectTransform.DOAnchorPos(_animationPosition, _duration)
					.SetEase(_ease)
					.SetUpdate(_animateOnPause);

				_rectTransform.DOAnchorPos(_sourcePosition, _duration)
					.SetEase(_ease)
					.SetDelay(_duration)
					.SetUpdate(_animateOnPause);
			}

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
