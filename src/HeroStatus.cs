/// <summary>
/// Holds a hero's movement and action flags as plain get/set properties. Setting climb to true also
/// latches climbed, which stays true until it is set false or Reset runs. onAir is derived from the
/// jump, doubleJump, fly and climbed flags. Reset restores standing with every other listed flag
/// false.
/// </summary>
public class HeroStatus
{
    /// <summary>
    /// Starts as true, meaning standing, and Reset sets it back to true.
    /// </summary>
    bool _standOrCrouch = true;

    /// <summary>
    /// true: 站立 false: 下蹲
    /// </summary>
    public bool standOrCrouch
    {
        get
        {
            return _standOrCrouch;
        }
        set
        {
            _standOrCrouch = value;
        }
    }

    protected bool _jump;
    public bool jump
    {
        get
        {
            return _jump;
        }
        set
        {
            _jump = value;
        }
    }

    protected bool _doubleJump;
    public bool doubleJump
    {
        get
        {
            return _doubleJump;
        }
        set
        {
            _doubleJump = value;
        }
    }

    protected bool _move;
    public bool move
    {
        get
        {
            return _move;
        }
        set
        {
            _move = value;
        }
    }

    protected bool _fly;
    public bool fly
    {
        get
        {
            return _fly;
        }
        set
        {
            _fly = value;
        }
    }

    protected bool _climb;
    public bool climb
    {
        get
        {
            return _climb;
        }
        set
        {
            _climb = value;
            // Only a true value latches climbed; setting climb false leaves climbed as it was.
            if (value == true)
            {
                _climbed = true;
            }
        }
    }

    protected bool _climbed;
    public bool climbed
    {
        get
        {
            return _climbed;
        }
        set
        {
            _climbed = value;
        }
    }

    /// <summary>
    /// The drag and hook flags are not touched here and keep their values across a reset.
    /// </summary>
    public virtual void Reset()
    {
        _standOrCrouch = true;
        _jump = false;
        _doubleJump = false;
        _move = false;
        _fly = false;
        _reloadWeapon = false;
        _hitBack = false;
        _climb = false;
        _climbed = false;
    }

    protected bool _reloadWeapon;
    public bool reloadWeapon
    {
        get
        {
            return _reloadWeapon;
        }
        set
        {
            _reloadWeapon = value;
        }
    }

    protected bool _hitBack;
    public bool hitBack
    {
        get
        {
            return _hitBack;
        }
        set
        {
            _hitBack = value;
        }
    }

    protected bool _drag;
    public bool drag
    {
        get
        {
            return _drag;
        }
        set
        {
            _drag = value;
        }
    }

    protected bool _hook;
    public bool hook
    {
        get
        {
            return _hook;
        }
        set
        {
            _hook = value;
        }
    }

    public bool onAir
    {
        get
        {
            // Uses climbed rather than climb, so a hero that has stopped climbing still counts as
            // airborne until climbed is cleared.
            return _jump || _doubleJump || _fly || _climbed;
        }
    }
}
