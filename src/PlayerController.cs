/*
 * Player hub that handles trigger contacts, damage, power-ups, shooting and level transitions,
 * delegating movement and animation to PlayerController2D. Enemy contact shrinks a big player
 * through LostMushRoom and starts a three-second blinking hurt window, or kills a small one. A
 * star sets IsProtected for 14 seconds, so contact hurts the enemy instead. The timed states are
 * coroutines started and stopped by name, and StatusAllHead disables every enemy head during the
 * hurt and star windows, so stomps cannot register then.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using Rooster;
using DG.Tweening;

public class PlayerController : MonoBase
{
 	public float HP;
    /// <summary>
    /// Subtracted from an enemy's HP on each hit by EnemyTurtleJump.
    /// </summary>
    public float damage = 0f;
    public Targetable target;
    public TargetTracker tracker;
    public LayerMask layerMask;
    public LayerMask layerOneWay;
    
    public float fireRate = 0.5f;
    public GameObject head;
    public Transform gunTip;
    public GameObject bigFireIcon;
    public GameObject starProtected;
    
    public Color colorCurrent;
    public Color colorStar;
    public bool IsTest = false;
    
    

    private tk2dSpriteAnimator anim;
    /// <summary>
    /// Filled on first use by StatusAllHead, so enemy heads created after that call are not in the
    /// array.
    /// </summary>
    private GameObject[] heads;
	private float nextTime;
	private string currentAnimation;
    private BoxCollider2D _collider2D;
    private Transform _currentCheckPoint;
    private PlayerController2D _playerController2D;
    private Piper piper;
    private MeshRenderer _meshRenderer;
    private tk2dSprite _playerSprite;
    
    [HideInInspector]
    public bool IsFire;
    [HideInInspector]
    public bool IsDeath;
    [HideInInspector]
    public bool IsProtected;    
    [HideInInspector]
    public bool IsHurt;
    public GameObject leg;

    void Start()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
        _playerController2D = GetComponent<PlayerController2D>();
        _collider2D = GetComponent<BoxCollider2D>();
        _meshRenderer = GetComponent<MeshRenderer>();
        _playerSprite = GetComponent<tk2dSprite>();

        // Each jump click enables the head object for 0.38 seconds through ShowHead and HideHead.
        GetPlayerController2D.OnMarioJumpClick = delegate {
            ShowHead();            
        };

        target.AddOnDetectedDelegate(OnDetected);
        target.AddOnNotDetectedDelegate(OnNotDetected);       

        // IsTest skips the InitBodyMario call on PlayerController2D.
        if (!IsTest)
        {
            GetPlayerController2D.InitBodyMario();
        }
        
    }  
    
    public void ShowBigFireIcon()
    {
        bigFireIcon.SetActive(true);
    }

    private void OnDetected(TargetTracker source)
    {        
        
    }
    
    private void OnNotDetected(TargetTracker source)
    {        
               
    }
    
    void Update ()
    {
        if (IsFire)
        {
		    // Holding fire shoots at most once per fireRate seconds. With fireRate 0.5 and a shot
		    // at time 10.0, the next shot waits until after 10.5.
		    if (Time.time > nextTime) {
				nextTime = Time.time + fireRate;
                Shoot();
            }
        }
        
        // A line cast 0.4 units down on the one-way layer parents the player to the platform below
        // it, so the player rides along with it. When nothing is hit, the player is unparented.
        LineCastHelper.CreateLine(trans.position.x, 
            trans.position.y,
            trans.position.x,
            trans.position.y - 0.4f,
            layerOneWay, delegate(RaycastHit2D ray) {
            if(ray.collider != null)
            {
                trans.parent = ray.transform;
            }else{
                trans.parent = null;
            }
        },true);
    }
	
    public void Death()
    {
        if (!IsDeath)
        {
            IsDeath = true;
            leg.SetActive(false);
            // The death animation starts 0.1 seconds later, after the controller has already been
            // stopped below.
            Run.After( 0.1f, ()=>{
                GetPlayerController2D.PlayAnimDeath();
            });
            GetPlayerController2D.StopController();      
            GameUIManager.Instance.UpdateLife(-1);
            // Stores Small as the body in GameSharedPref.
            GameSharedPref.SetBodyMario(MarioBodyEnum.Small);
        }
    }
    
    public void SetCheckPoint(Transform _checkPoint)
    {
        _currentCheckPoint = _checkPoint;       
    }
    
    /// <summary>
    /// Starts three seconds of invulnerability. IsHurt blocks Death in OnTriggerEnter2D, enemy
    /// heads are disabled and the sprite blinks every 0.2 seconds. Afterwards everything is
    /// restored and the renderer forced visible, so the blink cannot end hidden.
    /// </summary>
    private void Hurt()
    {
        IsHurt = true;
        StatusAllHead(false);
        StartCoroutine("HurtEffect");
        
        Run.After( 3, ()=>{
            StatusAllHead(true);
            IsHurt = false;
            _meshRenderer.enabled = true;
            StopCoroutine("HurtEffect");
        });
        
    }
        
    private IEnumerator HurtEffect()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.2f);
            _meshRenderer.enabled = !_meshRenderer.enabled;
        }
    }
    
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (IsDeath)return;
        
        if (col.CompareTag("Enemy") || col.CompareTag("EnemyTree") || col.CompareTag("BulletEnemy"))
        {            
            if (!IsProtected)
            {                        
                // A closed turtle shell is harmless, so contact only hurts when the collider has
                // no EnemyTurtle or that turtle's shell is open.
                if (!col.GetComponent(typeof(EnemyTurtle)) || !col.GetComponent<EnemyTurtle>().IsClose)
                {
                    // A big player loses its power-up and gets the hurt window. A small player
                    // dies only outside that window, so a hit just after shrinking does not kill.
                    if (!IsBodySmall)
                    {
                        GetPlayerController2D.LostMushRoom(delegate{
                            SoundTrack.EatOrLoseMushRoom();                        
                            IsFire = false;
                            Hurt();
                        });
                    }
                    else if(!IsHurt)
                    {
                        Death();
                    }
                }                
            }else{
                // While protected, enemies take the hit instead. EnemyTree colliders sit on a
                // child, so Hurt is called on the parent's controller, and enemy bullets are left
                // alone.
                if (col.CompareTag("Enemy"))
                {
                    col.GetComponent<EnemyController>().Hurt(gameObject);
                }else if (col.CompareTag("EnemyTree"))
                {
                    col.transform.parent.GetComponent<EnemyController>().Hurt(gameObject);
                }
            }
        }else if(col.CompareTag("MushRoomBody"))
        {
            GetPlayerController2D.EatMushRoom(delegate{
                // After eating, a prefix that is already non-empty and not _Star becomes _Fire. An
                // empty prefix or a star prefix is left unchanged.
                if (GetPlayerController2D.animPrefix != "_Star" && GetPlayerController2D.animPrefix != string.Empty)
                {
                    GetPlayerController2D.animPrefix = "_Fire";
                }
            });
            EffectManager.Instance.EatMushRoomBody(trans);
            PoolUtils.Despawn(col.transform);
            // The score shown comes from whichever mushroom component the collider carries.
            if(col.GetComponent(typeof(MushRoom)))
            {
                HudText.ShowScore(trans, col.GetComponent<MushRoom>().score);
            }else if(col.GetComponent(typeof(MushRoomFire)))
            {
                HudText.ShowScore(trans, col.GetComponent<MushRoomFire>().score);
            }
            SoundTrack.EatOrLoseMushRoom();
        }else if(col.CompareTag("MushRoomLife"))
        {
            SoundTrack.EatLife();
            HudText.ShowLife(trans , 1);
            // Stops the life mushroom's coroutines before it goes back to the pool.
            col.GetComponent<MushRoom>().StopAllCoroutines();
            PoolUtils.Despawn(col.transform);
        }else if(col.CompareTag("Star"))
        {
            EatStar(); 
            PoolUtils.Despawn(col.transform);
        }else if(col.CompareTag("Gate"))
        { 
            UpVines();           
        }else if(col.CompareTag("DownVines"))
        {            
            APCamera.Instance.SetPointCamera(LevelManager.Instance.pointTopCamera);
        }
    }

    public override void OnTriggerExit2D(Collider2D col)
    {
        
    }

    public override void OnCollisionEnter2D(Collision2D col)
    {
        
    }
    
    public void Fire()
    {
        // Only the BigFire body can start shooting, and FireUp clears the flag.
        if (GetPlayerController2D.GetMarioBody == MarioBodyEnum.BigFire)
        {
            IsFire = true;
        }
    }
    public void FireUp()
    {
        IsFire = false;
    }
    
    public void Shoot()
    {        
        GetPlayerController2D.PlayAnimFire();
        SoundTrack.Fire();
        BulletPlayer bullet = PoolUtils.Spawn<BulletPlayer>("BulletPlayer1", 
                             gunTip.position, Quaternion.identity);
        bullet.Move(GetPlayerController2D.GetDirectionEnum);
        // The fire animation is cleared 0.1 seconds after each shot.
        Run.After(0.1f,()=>{
            GetPlayerController2D.StopAnimFire();            
        });
    }
    
    /// <summary>
    /// Eating another star stops and restarts both star coroutines, so the 14-second timer begins
    /// again instead of running twice.
    /// </summary>
    public void EatStar()
    {        
        EffectManager.Instance.EatStar(trans);
        IsProtected = true;
        StopCoroutine("StartStar");
        StartCoroutine("StartStar");
        StopCoroutine("EffectStar");
        StartCoroutine("EffectStar");
        StatusAllHead(false);
        SoundManager.Instance.PlayMusic("star");
        GetPlayerController2D.animPrefix = "_Star";
    }
    
    /// <summary>
    /// When the star ends, color, music and enemy heads are restored. The animation prefix returns
    /// to empty for Small or Big and to _Fire for BigFire.
    /// </summary>
    private IEnumerator StartStar()
    {        
        yield return new WaitForSeconds(14f);
        IsProtected = false;
        StopCoroutine("EffectStar");
        _playerSprite.color = colorCurrent;
        SoundManager.Instance.PlayMusic("play");     
        StatusAllHead(true);        
        if (GetPlayerController2D.GetMarioBody == MarioBodyEnum.Small || GetPlayerController2D.GetMarioBody == MarioBodyEnum.Big)
        {
            GetPlayerController2D.animPrefix = string.Empty;
        }
        else if (GetPlayerController2D.GetMarioBody == MarioBodyEnum.BigFire)
        {
            GetPlayerController2D.animPrefix = "_Fire";
        }
    }
   
    private void StatusAllHead(bool status)
    {
        // Enemy heads are looked up by tag once, and null entries for destroyed enemies are
        // skipped.
        if( heads == null)
        {
            heads = GameObject.FindGameObjectsWithTag("EnemyHead");
        }
        
        for (int i = 0 ; i < heads.Length ; i ++)
        {
            if (heads[i] != null)
            {
                heads[i].SetActive(status);  
            }
        }
    }
    
    private IEnumerator EffectStar()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.1f);
            // Alternates between the two colors every 0.1 seconds. A sprite holding neither color
            // is left unchanged.
            if (_playerSprite.color == colorCurrent)
            {
                _playerSprite.color = colorStar;
            }            
            else if (_playerSprite.color == colorStar)
            {
                _playerSprite.color = colorCurrent;
            }
        }
    }

    public PlayerController2D GetPlayerController2D
    {
        get { 
            return _playerController2D;        
        }
    }

    public PlayerAnimation GetPlayerAnimation
    {
        get { 
            return this.GetPlayerController2D.playerAnimation;        
        }
    }

    public BoxCollider2D GetBoxCollider2D
    {
        get { 
            return _collider2D;        
        }
    }

    public void ShowHead()
    {
        head.SetActive(true);
        StopCoroutine("HideHead");
        StartCoroutine("HideHead");
    }
    
    private IEnumerator HideHead()
    {
        yield return new WaitForSeconds(0.38f);
        head.SetActive(false);        
    }

    public void SetPosition(Transform target)
    {
        trans.position = target.position;
    }

    public void SetPiper(Piper piper)
    {
        this.piper = piper;
    }
    
    /// <summary>
    /// Acts only after SetPiper has supplied a pipe. The player is hidden and input disabled for
    /// 0.9 seconds, then moved to the pipe's exit point with the camera following. The pipe
    /// reference is then cleared, so the next DownPiper needs a new SetPiper.
    /// </summary>
    public void DownPiper()
    {
        if (this.piper != null)
        {
            SoundTrack.Pipe();            
            _meshRenderer.enabled = false;
            ControllerManager.Instance.DeactiveController();
            GetPlayerController2D.StopMove();
            Run.After(0.9f,()=>{
                trans.position = piper.pipePoint.position;
                ControllerManager.Instance.ActiveController();
                _meshRenderer.enabled = true;                
                APCamera.Instance.SetPointCamera(piper.cameraPoint);
                SetPiper(null);
            });
        }
    }
    
        
    /// <summary>
    /// Same hide, wait 0.9 seconds and teleport steps as DownPiper, but to the level's vine point
    /// and with no pipe reference.
    /// </summary>
    public void UpVines()
    {
        _meshRenderer.enabled = false;        
        GetPlayerController2D.StopController();
        GetPlayerController2D.StopMove();
        Run.After(0.9f,()=>{
            trans.position = LevelManager.Instance.vinePoint.position;
            GetPlayerController2D.PLayController();
            _meshRenderer.enabled = true;
            APCamera.Instance.SetPointCamera(LevelManager.Instance.pointVinesCamera);
        });
    }
    
    public bool IsBodySmall
    {
        get{ return GetPlayerController2D.GetMarioBody == MarioBodyEnum.Small;}
    }
    public bool IsBodyBig
    {
        get{ return GetPlayerController2D.GetMarioBody == MarioBodyEnum.Big;}
    }
    
    public bool IsBodyBigFire
    {
        get{ return GetPlayerController2D.GetMarioBody == MarioBodyEnum.BigFire;}
    }
    
    /// <summary>
    /// Shrinks to zero, spins to 180 degrees and moves to the finish point over the same two
    /// seconds. The object is destroyed when the scale tween completes, and then callback runs if
    /// one was given.
    /// </summary>
    public void Finish(Transform finish, System.Action callback)
    {
        SoundTrack.Finish();
        GetPlayerController2D.StopController();
        GetPlayerController2D.StopMove();
        trans.DOScale(0,2).OnComplete(()=>{
            Destroy(gameObject);
            if(callback != null)
                callback();
        });
        trans.DORotate(new Vector3(0,0,180),2);
        trans.DOMove(finish.position, 2);
    }
}
