/*
 * Acts as a spring pad for the player's feet. Contact plays the animation and makes the player
 * jump by jumpHeight. Half a second after the feet leave, the animation frame and the controller's
 * jump are reset.
 */
using UnityEngine;

public class JumpPop : ItemBase
{
    public float jumpHeight;

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("PlayerLeg"))
        {
            anim.Play();
            ControllerManager.player.GetPlayerController2D.Jump(jumpHeight);
        }
    }

    public override void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("PlayerLeg"))
        {
            // The reset is delayed 0.5 s after exit rather than done at once.
            Run.After(0.5f, () =>
            {
                anim.StopAndResetFrame();
                ControllerManager.player.GetPlayerController2D.ResetJump();
            });

        }
    }

}
