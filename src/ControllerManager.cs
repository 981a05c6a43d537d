/*
 * Routes on-screen button input to the current player. Start subscribes the tk2d buttons (fire,
 * down, small jump) and the ETC buttons found by scene name (left, right, jump) to handlers. It
 * also caches each button's tk2dSprite so a press can show the "_active" art and a release can
 * restore it. Every handler returns early while IsActive is false, and DeactiveController and
 * ActiveController toggle that flag. Handlers use the static player, set through SetPlayer and
 * also read by the enemy classes, without a null check, so it must be set before any press is
 * accepted.
 */
using UnityEngine;

public class ControllerManager : Rooster.SingletonGame<ControllerManager> {

    /// <summary>
    /// Static so enemies can read the player's position, damage and protection state without
    /// holding a reference to this manager.
    /// </summary>
    public static PlayerController player;

    public tk2dButton buttonFire;
    public tk2dButton buttonLeft;
    public tk2dButton buttonRight;
    public tk2dButton buttonDown;
    public tk2dButton buttonJump;
    public tk2dButton buttonJumpSmall;
    public ETCButton DButtonLeft;
    public ETCButton DButtonRight;
    public ETCButton DButton;
    public PlayerController playerPref;

    private bool IsActive;
    private tk2dSprite btnLeftSprite;
    private tk2dSprite btnRightSprite;
    private tk2dSprite btnFireSprite;
    private tk2dSprite btnJumpSprite;
    private tk2dSprite btnDownSprite;
    public bool isFinish;

    private void Start() {
        // Fire is wired to the auto-fire event rather than the down event, so OnClickFireDown runs
        // whenever that event is raised.
        buttonFire.ButtonAutoFireEvent += OnClickFireDown;
        buttonFire.ButtonUpEvent += OnClickFireUp;

        buttonDown.ButtonDownEvent += OnClickDownPipe;
        buttonDown.ButtonUpEvent += OnClickDownPipeUp;

        buttonJumpSmall.ButtonDownEvent += OnClickJumpSmallDown;
        buttonJumpSmall.ButtonUpEvent += OnClickJumpSmallUp;

        btnLeftSprite = buttonLeft.GetComponent<tk2dSprite>();
        btnRightSprite = buttonRight.GetComponent<tk2dSprite>();
        btnFireSprite = buttonFire.GetComponent<tk2dSprite>();
        btnJumpSprite = buttonJump.GetComponent<tk2dSprite>();
        btnDownSprite = buttonDown.GetComponent<tk2dSprite>();

        // The inspector values of these fields are replaced here. GameObject.Find only sees active
        // objects, so BtnLeft, BtnRight and BtnJump must be active in the scene when Start runs or
        // the lookup fails.
        DButtonLeft = GameObject.Find("BtnLeft").GetComponent<ETCButton>();
        DButtonRight = GameObject.Find("BtnRight").GetComponent<ETCButton>();

        DButtonLeft.onDown.AddListener(OnClickLeftDown);
        DButtonRight.onDown.AddListener(OnClickRightDown);

        // Both arrows share one release handler, which stops movement in both directions.
        DButtonLeft.onUp.AddListener(OnClickUp);
        DButtonRight.onUp.AddListener(OnClickUp);

        DButton = GameObject.Find("BtnJump").GetComponent<ETCButton>();
        DButton.onDown.AddListener(OnClickJumpDown);
        DButton.onUp.AddListener(OnClickJumpUp);

        IsActive = true;
    }

    public void OnClickJumpDown() {
        if (!IsActive) {
            return;
        }

        btnJumpSprite.SetSprite("button_jump_active");
        player.GetPlayerController2D.Jump();
    }


    public void OnClickJumpUp() {
        if (!IsActive) {
            return;
        }
        btnJumpSprite.SetSprite("button_jump");
        player.GetPlayerController2D.JumpUp();
    }

    /// <summary>
    /// The release is not told which arrow was let go, so both sprites reset and both MoveLeftUp
    /// and MoveRightUp are sent.
    /// </summary>
    void OnClickUp() {
        if (!IsActive) {
            return;
        }

        
        btnRightSprite.SetSprite("button_right");
        btnLeftSprite.SetSprite("button_left");
        player.GetPlayerController2D.MoveLeftUp();
        player.GetPlayerController2D.MoveRightUp();
    }

    void OnClickRightDown() {
        if (!IsActive) {
            return;
        }

     
        
        // Pressing one arrow resets the other arrow's sprite, so at most one arrow shows as
        // active.
        btnRightSprite.SetSprite("button_right_active");
        btnLeftSprite.SetSprite("button_left");
        player.GetPlayerController2D.MoveRight();
    }

    void OnClickLeftDown() {
        if (!IsActive) {
            return;
        }

      
        btnLeftSprite.SetSprite("button_left_active");
        btnRightSprite.SetSprite("button_right");
        player.GetPlayerController2D.MoveLeft();
    }


    void OnClickJumpSmallUp(tk2dButton source) {
        if (!IsActive) {
            return;
        }

        player.GetPlayerController2D.JumpUpMin();
    }

    void OnClickJumpSmallDown(tk2dButton source) {
        if (!IsActive) {
            return;
        }

        player.GetPlayerController2D.JumpMin();
    }

    void OnClickDownPipeUp(tk2dButton source) {
        if (!IsActive) {
            return;
        }
        
        btnDownSprite.SetSprite("button_down");
    }

    /// <summary>
    /// Only the press reaches the player; OnClickDownPipeUp just restores the sprite.
    /// </summary>
    void OnClickDownPipe(tk2dButton source) {
        if (!IsActive) {
            return;
        }

        btnDownSprite.SetSprite("button_down_active");
        player.DownPiper();
    }


    void OnClickJump(tk2dButton source) {
        if (!IsActive) {
            return;
        }
        
        btnJumpSprite.SetSprite("button_jump_active");
        player.GetPlayerController2D.Jump();
    }

    void OnClickJumpUp(tk2dButton source) {
        if (!IsActive) {
            return;
        }
        btnJumpSprite.SetSprite("button_jump");
        player.GetPlayerController2D.JumpUp();
    }

    void OnClickMoveLeftUp(tk2dButton source) {
        if (!IsActive) {
            return;
        }

       
        player.GetPlayerController2D.MoveLeftUp();
    }

    void OnClickMoveLeft(tk2dButton source) {
        if (!IsActive) {
            return;
        }
       
        player.GetPlayerController2D.MoveLeft();
    }

    void OnClickMoveRightUp(tk2dButton source) {
        if (!IsActive) {
            return;
        }
     
        player.GetPlayerController2D.MoveRightUp();
    }

    void OnClickMoveRight(tk2dButton source) {
        if (!IsActive) {
            return;
        }
     
        player.GetPlayerController2D.MoveRight();
    }

    void OnClickFireUp(tk2dButton source) {
        if (!IsActive) {
            return;
        }

        
        
        btnFireSprite.SetSprite("button_fire");
        player.FireUp();
    }

    void OnClickFireDown(tk2dButton source) {
        if (!IsActive) {
            return;
        }

        
        
        btnFireSprite.SetSprite("button_fire_active");
        player.Fire();
    }

    public void SetPlayer(PlayerController playerController) {
        player = playerController;
    }

    /// <summary>
    /// While inactive, releases are dropped too. A button held across deactivation keeps its active
    /// sprite and its movement until a later accepted release.
    /// </summary>
    public void DeactiveController() {
        IsActive = false;
    }

    public void ActiveController() {
        IsActive = true;
    }

    /// <summary>
    /// Show and hide toggle the fire button's whole GameObject and do nothing when the field is
    /// unassigned.
    /// </summary>
    public void ShowFire() {
        if (buttonFire != null) {
           buttonFire.gameObject.SetActive(true);
        }
    }
    
    public void HideFire() {
        if (buttonFire != null) {
            buttonFire.gameObject.SetActive(false);
        }
    }
}
