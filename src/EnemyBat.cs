/*
 * Flying enemy that trails the player at its spawn height. It drops a walking hedgehog from its
 * position every 2 to 3.5 seconds until a hit kills it.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;
using System.Collections;

public class EnemyBat : EnemyController {
    public GameObject head;
    
    private Vector3 _currentPosition;
    
    private void Start() {
        _currentPosition = trans.position;
        StartCoroutine("SpawnEnemy");
    }


    IEnumerator SpawnEnemy() {
        while (true) {
            yield return new WaitForSeconds(Random.Range(2f, 3.5f));
            EnemyHedgehog hedgehog =  PoolUtils.Spawn<EnemyHedgehog>("[Enemy]Hedgehog", trans.position, Quaternion.identity);
            // Without CheckRay, spawned hedgehogs turn only at walls, not at ledges.
            hedgehog.rewalk = false;
            hedgehog.Move();
        }
    }

    private void Update() {
        if (!IsDeath) {
            if (ControllerManager.player != null) {
                // Lerp by speed*deltaTime eases x toward the player's x plus 1.5 while y stays
                // pinned; with speed 3 at 60 fps, each frame covers about 5% of the gap.
                trans.position = Vector3.Lerp(
                    new Vector3(trans.position.x, _currentPosition.y),
                    new Vector3(ControllerManager.player.trans.position.x + 1.5f, _currentPosition.y), speed * Time.deltaTime);
            }
        }
    }
    
    public override void Hurt(GameObject go) {
        if (go.GetComponent(typeof(AreaDeath))) {
            IsAreaDeath = true;
        }
        HP -= ControllerManager.player.damage;
        
        if (HP <= 0 && !IsDeath) {
            SoundTrack.EnemyDeathKick();
            IsDeath = true;
            head.SetActive(false);
            trans.DOKill();
            FlyDrop();
            Destroy(gameObject, 3);
        }
    }
}
