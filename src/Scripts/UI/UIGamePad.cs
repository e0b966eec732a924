/*
 * Stores the pressed state of four on-screen arrow buttons. Each ...Down method sets its flag, the
 * matching ...Released method clears it, and other code reads the state through the public
 * getters. A flag stays true until its release method is called, so a missed release leaves that
 * direction held.
 */
using UnityEngine;

public class UIGamePad : MonoBehaviour
{
    /// <summary>
    /// The getters return the backing fields below, which the press and release methods write
    /// directly.
    /// </summary>
    public bool GamePadLeftArrowDown
    {
        get
        {
            return _gamePadLeftArrowDown;
        }
        private set
        {
            _gamePadLeftArrowDown = value;
        }
    }
    public bool GamePadRightArrowDown
    {
        get
        {
            return _gamePadRightArrowDown;
        }
        private set
        {
            _gamePadRightArrowDown = value;
        }
    }
    public bool GamePadUpArrowDown
    {
        get
        {
            return _gamePadUpArrowDown;
        }
        private set
        {
            _gamePadUpArrowDown = value;
        }
    }
    public bool GamePadDownArrowDown
    {
        get
        {
            return _gamePadDownArrowDown;
        }
        private set
        {
            _gamePadDownArrowDown = value;
        }
    }

    /// <summary>
    /// All four start false, so no direction reads as held before the first press.
    /// </summary>
    private bool _gamePadLeftArrowDown = false;
    private bool _gamePadRightArrowDown = false;
    private bool _gamePadUpArrowDown = false;
    private bool _gamePadDownArrowDown = false;

    public void LeftArrowDown()
    {
        _gamePadLeftArrowDown = true;
    }

    public void RightArrowDown()
    {
        _gamePadRightArrowDown = true;
    }

    public void UpArrowDown()
    {
        _gamePadUpArrowDown = true;
    }

    public void DownArrowDown()
    {
        _gamePadDownArrowDown = true;
    }

    public void LeftArrowReleased()
    {
        _gamePadLeftArrowDown = false;
    }

    public void RightArrowReleased()
    {
        _gamePadRightArrowDown = false;
    }

    public void UpArrowReleased()
    {
        _gamePadUpArrowDown = false;
    }

    public void DownArrowReleased()
    {
        _gamePadDownArrowDown = false;
    }
}
