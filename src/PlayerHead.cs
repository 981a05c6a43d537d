/*
 * Head object that switches itself off when it touches any ItemBase not tagged Coin.
 */
using UnityEngine;
using Rooster;

public class PlayerHead : MonoBase
{
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent(typeof(ItemBase)) && !col.GetComponent(typeof(ItemBase)).CompareTag("Coin"))
        {            
            gameObject.SetActive(false);
        }
    }
}
