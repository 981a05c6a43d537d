/*
 * Drives a 2D platformer character through a PlatformerMotor2D. Each frame, Update merges Unity
 * Input axes and buttons with flags set by the public move and jump methods. It writes the result
 * into the motor's movement and jump fields, mirrors the scale for facing and picks a tk2d clip
 * from the motor state. SetBodyMario sets the facing scales, the clip suffix that PlayAnimation
 * appends and the fire control visibility, then stores the body through GameSharedPref so
 * InitBodyMario can read it back. While IsSaiyan is set or the PlayerController reports death,
 * Update does nothing, so the grow and death tweens run without input.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

[RequireComponent(typeof(PlatformerMotor2D))]
public class PlayerController2D : MonoBase
{
    public PlayerAnimation playerAnimation;
    private PlatformerMotor2D _motor;
    private bool _enableOneWayPlatforms;
    private bool _oneWayPlatformsAreWalls;

    private tk2dSpriteAnimator anim;

    private bool _restored = true;

    private bool _left;
    private bool _right;
    /// <summary>
    /// Jump and JumpMin set _jumpDown and clear _jumpUp, while JumpUp and JumpUpMin do the reverse,
    /// so after any of these calls exactly one of the two is true.
    /// </summary>
    private bool _jumpDown;
    private bool _jumpUp;

    /// <summary>
    /// Keeps a held _jumpDown from calling _motor.Jump again on every frame until a release clears
    /// it.
    /// </summary>
    private bool isJumping;

    public DirectionEnum GetDirectionEnum
    {
        get;
        set;
    }

    /// <summary>
    /// Assigned by SetBodyMario; a negative x mirrors the sprite, and the Small body uses a 0.7
    /// scale instead of 1.
    /// </summary>
    private Vector3 VLeft;
    private Vector3 VLeftBig = new Vector3(-1f, 1f, 1f);
    private Vector3 VLeftSmall = new Vector3(-0.7f, 0.7f, 0.7f);

    private Vector3 VRight;
    private Vector3 VRightBig = new Vector3(1f, 1f, 1f);
    private Vector3 VRightSmall = new Vector3(0.7f, 0.7f, 0.7f);

    private PlayerController _playerController;
    private MarioBodyEnum _marioBodyEnum;

    /// <summary>
    /// Motor jump height captured in Awake, so ResetJump can undo the 1.5 or 0.35 that Jump and
    /// JumpMin write into the motor.
    /// </summary>
    private float _currentJump;
    private float _jumpMax;
    private float _jumpMin;
    public System.Action OnMarioJumpClick;
    public System.Action OnMarioJumpUp;
    public System.Action OnMarioJumpFall;
    public System.Action OnMarioGround;
    [HideInInspector]
    public bool IsSaiyan;

    public override void Awake()
    {
        base.Awake();

        _motor = GetComponent<PlatformerMotor2D>();
        anim = GetComponent<tk2dSpriteAnimator>();
        _playerController = GetComponent<PlayerController>();

        _currentJump = _motor.jumpHeight;
        _jumpMax = 1.5f;
        _jumpMin = 0.35f;
    }

    /// <summary>
    /// The _restored guard makes a save capture the motor's one-way platform settings only once
    /// until a restore writes them back, so a second save cannot overwrite the first.
    /// </summary>
    private void FreedomStateSave(PlatformerMotor2D motor)
    {
        if (!_restored)
            return;

        _restored = false;
        _enableOneWayPlatforms = _motor.enableOneWayPlatforms;
        _oneWayPlatformsAreWalls = _motor.oneWayPlatformsAreWalls;
    }

    private void FreedomStateRestore(PlatformerMotor2D motor)
    {
        if (_restored)
            return;

        _restored = true;
        _motor.enableOneWayPlatforms = _enableOneWayPlatforms;
        _motor.oneWayPlatformsAreWalls = _oneWayPlatformsAreWalls;
    }
    
    void Update()
    {
        if (IsSaiyan)
            return;

        if (_playerController.IsDeath)
            return;

        // Leaving FreedomState writes back saved one-way platform settings; nothing happens if
        // nothing was saved.
        if (_motor.motorState != PlatformerMotor2D.MotorState.FreedomState)
        {
            FreedomStateRestore(_motor);
        }

        // Either a Jump button press or a touch jump starts the jump, and the motor's restricted
        // area is disabled at the same moment.
        if (Input.GetButtonDown("Jump") || (_jumpDown && !isJumping))
        {
            isJumping = true;
            _motor.Jump();
            _motor.DisableRestrictedArea();
        }

        if (Input.GetButtonUp("Jump") || _jumpUp)
        {
            isJumping = false;
            JumpUp();
        }

        _motor.jumpingHeld = (Input.GetButton("Jump") || _jumpDown || _jumpUp);

        // In FreedomState both raw axes pass straight to the motor, with no facing or animation
        // change.
        if (_motor.motorState == PlatformerMotor2D.MotorState.FreedomState)
        {
            _motor.normalizedXMovement = Input.GetAxis("Horizontal");
            _motor.normalizedYMovement = Input.GetAxis("Vertical");
        }
        else
        {
            // The keyboard axis counts only beyond 0.5 in magnitude. The touch flags win over it,
            // with left checked before right, at a fixed speed of 0.92.
            if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.5f || _left || _right)
            {
                if (_left)
                {
                    _motor.normalizedXMovement = -0.92f;
                    trans.localScale = VLeft;
                    PlayAnimation(playerAnimation.Walk);
                    GetDirectionEnum = DirectionEnum.Left;
                }
                else if (_right)
                {
                    _motor.normalizedXMovement = 0.92f;
                    trans.localScale = VRight;
                    PlayAnimation(playerAnimation.Walk);
                    GetDirectionEnum = DirectionEnum.Right;
                }
                else
                {
                    // For example, an axis of -0.7 gives movement -0.7, scale VLeft and Left,
                    // while 0.6 faces right.
                    _motor.normalizedXMovement = Input.GetAxis("Horizontal");
                    if (_motor.normalizedXMovement < 0)
                    {
                        trans.localScale = VLeft;
                        GetDirectionEnum = DirectionEnum.Left;
                    }
                    else
                    {
                        trans.localScale = VRight;
                        GetDirectionEnum = DirectionEnum.Right;
                    }

                    PlayAnimation(playerAnimation.Walk);
                }
            }
            else
            {
                // Idle does not cut off a running fire clip.
                if (!anim.IsPlaying(playerAnimation.Fire + "_Fire"))
                    PlayAnimation(playerAnimation.Idle);

                _motor.normalizedXMovement = 0;
            }

            // These callbacks fire on every frame the state holds, not once on entry.
            if (_motor.motorState == PlatformerMotor2D.MotorState.Falling)
            {
                if (!anim.IsPlaying(playerAnimation.Fire + "_Fire"))
                    PlayAnimation(playerAnimation.JumpFall);

                if (OnMarioJumpFall != null)
                    OnMarioJumpFall();
            }
            else if (_motor.motorState == PlatformerMotor2D.MotorState.Jumping)
            {
                if (!anim.IsPlaying(playerAnimation.Fire + "_Fire"))
                    PlayAnimation(playerAnimation.JumpUp);

                if (OnMarioJumpUp != null)
                    OnMarioJumpUp();
            }
            else if (_motor.motorState == PlatformerMotor2D.MotorState.Grounded)
            {
                if (OnMarioGround != null)
                    OnMarioGround();
            }
        }
    }

    /// <summary>
    /// Suffix for clip names: empty for Small, "_Fire" for BigFire, and left as it was for Big.
    /// </summary>
    public string animPrefix { get; set; }

    /// <summary>
    /// Plays clip plus animPrefix for Small, Big and BigFire. For example, Walk on a BigFire body
    /// plays Walk followed by "_Fire".
    /// </summary>
    public void PlayAnimation(string clip)
    {
        if(GetMarioBody == MarioBodyEnum.Small || GetMarioBody == MarioBodyEnum.Big)
        {
            anim.Play(clip + animPrefix);
        }
        else if(GetMarioBody == MarioBodyEnum.BigFire)
        {
            anim.Play(clip + animPrefix);
        }
    }

    public void PlayAnimDeath()
    {
        anim.Play(playerAnimation.Death);
        // A zero layer mask matches no layers, so the motor's mask no longer includes any static
        // environment layer.
        _motor.staticEnvLayerMask = 0;
        // Rises 1.5 units over 0.5 s, then disables the motor and zeroes its speeds before
        // dropping 9 units over 2.5 s.
        trans.DOMoveY(trans.position.y + 1.5f, 0.5f).OnComplete(() =>
        {
            _motor.enabled = false;
            _motor.velocity = Vector2.zero;
            _motor.groundSpeed = 0;
            trans.DOMoveY(trans.position.y - 9, 2.5f).SetEase(Ease.InOutExpo);
        });
    }

    /// <summary>
    /// Always stops the controller and movement first. With enable true, PLayController turns the
    /// controller and motor back on. _right then makes Update walk right at 0.92 until MoveRightUp
    /// or StopMove clears it, and the callback goes to Run.After with 2f.
    /// </summary>
    public void Finish(bool enable, System.Action callback)
    {
        _motor.enabled = enable;
        StopController();
        StopMove();

        if (enable)
        {
            SingletonGame<ControllerManager>.Instance.DeactiveController();
            PLayController();
            _right = true;

            Run.After(2f, () =>
            {
                if (callback != null)
                    callback();
            });
        }
    }

    public void PlayAnimFire()
    {
        anim.Play(playerAnimation.Fire + "_Fire");
    }

    public void StopAnimFire()
    {
        // Stops whatever clip is playing, not only the fire clip.
        anim.Stop();
    }

    public void MoveLeft()
    {
        _left = true;
    }

    public void MoveRight()
    {
        _right = true;
    }

    public void MoveLeftUp()
    {
        _left = false;
    }

    public void MoveRightUp()
    {
        _right = false;
    }

    public void StopMove()
    {
        _left = false;
        _right = false;
        _motor.normalizedXMovement = 0f;
    }

    /// <summary>
    /// Sets the full 1.5 height before raising the flag, so the _motor.Jump call in Update uses it;
    /// only this variant plays the jump sound.
    /// </summary>
    public void Jump()
    {
        if (OnMarioJumpClick != null)
            OnMarioJumpClick();

        _motor.jumpHeight = _jumpMax;
        _jumpDown = true;
        _jumpUp = false;

        SoundTrack.PlayerJump();
    }

    public void JumpUp()
    {
        _jumpUp = true;
        _jumpDown = false;
        // Also zeroes horizontal movement at release.
        _motor.normalizedXMovement = 0f;
    }

    public void JumpMin()
    {
        if (OnMarioJumpClick != null)
            OnMarioJumpClick();

        _motor.jumpHeight = _jumpMin;
        _jumpDown = true;
        _jumpUp = false;
    }

    public void JumpUpMin()
    {
        _jumpUp = true;
        _jumpDown = false;
    }

    /// <summary>
    /// Calls the motor directly and bypasses the touch flags; JumpOnHead passes 0.35.
    /// </summary>
    public void Jump(float jumpHeight)
    {
        _motor.Jump(jumpHeight);
    }

    public void JumpOnHead()
    {
        Jump(_jumpMin);
    }

    public void ResetJump()
    {
        _motor.jumpHeight = _currentJump;
    }

    public void SetBodyMario(MarioBodyEnum marioBodyEnum)
    {
        SetBodyMario(marioBodyEnum, true);
    }

    /// <summary>
    /// With noTween false, the scale goes straight to VRight. With noTween true, the scale starts
    /// at 0.1 (or 1 for Small), the controller stops and IsSaiyan blocks Update; after Run.After
    /// 0.01f, a 1 s DOScale to VRight re-enables control. For example, Small to Big through
    /// EatMushRoom grows from 0.1 to 1.
    /// </summary>
    public void SetBodyMario(MarioBodyEnum marioBodyEnum, bool noTween)
    {
        _marioBodyEnum = marioBodyEnum;

        if (marioBodyEnum == MarioBodyEnum.Small)
        {
            VLeft = VLeftSmall;
            VRight = VRightSmall;

            SingletonGame<ControllerManager>.Instance.HideFire();

            animPrefix = string.Empty;
        }
        else if (marioBodyEnum == MarioBodyEnum.Big)
        {
            VLeft = VLeftBig;
            VRight = VRightBig;

            SingletonGame<ControllerManager>.Instance.HideFire();
        }
        else if (marioBodyEnum == MarioBodyEnum.BigFire)
        {
            VLeft = VLeftBig;
            VRight = VRightBig;

            SingletonGame<ControllerManager>.Instance.ShowFire();
            animPrefix = "_Fire";
            _playerController.ShowBigFireIcon();
        }

        // Facing is forced right on both paths below.
        PlayAnimation(playerAnimation.Idle);

        if (!noTween)
        {
            trans.localScale = VRight;
        }
        else
        {
            if (marioBodyEnum != MarioBodyEnum.Small)
            {
                trans.localScale = new Vector3(.1f, .1f, .1f);
            }
            else
            {
                trans.localScale = new Vector3(1, 1, 1);
            }

            StopController();
            IsSaiyan = true;

            Run.After(0.01f, () =>
            {
                trans.DOScale(VRight, 1f).OnComplete(() =>
                {
                    IsSaiyan = false;
                    PLayController();
                });
            });
        }

        // The body is stored before StopMove clears the touch flags.
        GameSharedPref.SetBodyMario(marioBodyEnum);
        StopMove();
    }

    /// <summary>
    /// Small becomes Big and Big becomes BigFire with bigCallback. BigFire is left unchanged, and
    /// the callback does not run.
    /// </summary>
    public void EatMushRoom(System.Action bigCallback)
    {
        if (_marioBodyEnum == MarioBodyEnum.Small)
        {
            SetBodyMario(MarioBodyEnum.Big);
        }
        else if (_marioBodyEnum == MarioBodyEnum.Big)
        {
            SetBodyMario(MarioBodyEnum.BigFire);

            if (bigCallback != null)
                bigCallback();
        }
    }

    /// <summary>
    /// Drops to Small from any body and always invokes the callback.
    /// </summary>
    public void LostMushRoom(System.Action smallCallback)
    {
        SetBodyMario(MarioBodyEnum.Small);

        if (smallCallback != null)
            smallCallback();
    }

    public MarioBodyEnum GetMarioBody
    {
        get
        {
            return _marioBodyEnum;
        }
    }

    public void DeactiveMotor()
    {
        _motor.enabled = false;
        // The collider is switched together with the motor, so the two stay in step.
        _playerController.GetBoxCollider2D.enabled = false;
    }

    public void ActiveMotor()
    {
        _motor.enabled = true;
        _playerController.GetBoxCollider2D.enabled = true;
    }

    public void InitBodyMario()
    {
        // Restores the stored body with noTween false, which sets the scale immediately.
        SetBodyMario(GameSharedPref.GetBodyMario(), false);

        GetDirectionEnum = DirectionEnum.Right;
    }

    public void StopController()
    {
        SingletonGame<ControllerManager>.Instance.DeactiveController();
        DeactiveMotor();
    }

    public void PLayController()
    {
        SingletonGame<ControllerManager>.Instance.ActiveController();
        ActiveMotor();
    }

    /// <summary>
    /// Filled by IgnoreEnemyHead so that ResetEnemyHead can reactivate the same objects.
    /// FindGameObjectsWithTag returns only active objects, so IgnoreEnemyHead must run first.
    /// </summary>
    private GameObject[] gos;
    public void IgnoreEnemyHead()
    {
        gos = GameObject.FindGameObjectsWithTag("EnemyHead");

        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].SetActive(false);
        }
    }

    public void ResetEnemyHead()
    {
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].SetActive(true);
        }
    }
}
