/*
 * Static wrappers that play sound effects and music through the SoundManager singleton by string
 * key, keeping the key strings in one place for the game's callers.
 */
using UnityEngine;
using Rooster;

public class SoundTrack
{
    public static void PlayerJump()
    {
        SoundManager.Instance.PlaySound("smb_jump-small");
    }

    public static void BrickBreak()
    {
        SoundManager.Instance.PlaySound("smb_breakblock");
    }

    public static void Bump()
    {
        SoundManager.Instance.PlaySound("smb_bump");
    }
    
    /// <summary>
    /// Stomp and kick are separate sounds, and the two turtle enemies here use the kick sound for
    /// their deaths.
    /// </summary>
    public static void EnemyDeathStomp()
    {
        SoundManager.Instance.PlaySound("smb_stomp");
    }
    
    public static void EnemyDeathKick()
    {
        SoundManager.Instance.PlaySound("smb_kick");
    }
    
    public static void Fire()
    {
        SoundManager.Instance.PlaySound("smb_fireball");
    }
    
    public static void EatLife()
    {
        SoundManager.Instance.PlaySound("smb_1-up");
    }

    public static void EatOrLoseMushRoom()
    {
        SoundManager.Instance.PlaySound("smb_powerup");
    }

    public static void MushRoomAppear()
    {
        SoundManager.Instance.PlaySound("smb_powerup_appears");
    }

    public static void VineAppear()
    {
        SoundManager.Instance.PlaySound("smb_vine");
    }
    
    public static void Coin()
    {
        SoundManager.Instance.PlaySound("smb_coin");
    }
            
    public static void Pipe()
    {
        SoundManager.Instance.PlaySound("smb_pipe");
    }

    /// <summary>
    /// Music cues go through PlayMusic rather than PlaySound. The key "play" is also used directly
    /// by PlayerController when a star ends.
    /// </summary>
    public static void MusicMenu()
    {
        SoundManager.Instance.PlayMusic("menu");
    }
    
    public static void MusicPlay()
    {
        SoundManager.Instance.PlayMusic("play");
    }
    
    public static void FireWork()
    {
        SoundManager.Instance.PlaySound("smb_firework");
    }
    
    /// <summary>
    /// Victory and Lose stop all music before playing their sound, so the jingle plays alone.
    /// </summary>
    public static void Victory()
    {        
        SoundManager.Instance.StopAllMusic();
        SoundManager.Instance.PlaySound("smb_victory");       
    }

    public static void Lose()
    {
        SoundManager.Instance.StopAllMusic();
        SoundManager.Instance.PlaySound("smb_lose");        
    }

    public static void HurtPlayer()
    {
        SoundManager.Instance.PlaySound("smb_hurt-player");
    }

    /// <summary>
    /// Star plays a one-shot sound. The star music is started by key in PlayerController.EatStar.
    /// </summary>
    public static void Star()
    {
        SoundManager.Instance.PlaySound("smb_star");
    }

    public static void Finish()
    {
        SoundManager.Instance.PlaySound("smb_finish");
    }
}
