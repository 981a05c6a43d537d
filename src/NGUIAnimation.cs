/*
 * Cycles a UISprite through the listed sprite names, moving one step every time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

public class NGUIAnimation : MonoBase
{
    public float time;
    public List<string> anims;

    UISprite sprite;

    int index;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<UISprite>();
        StartCoroutine("StartAnim");
    }

    IEnumerator StartAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(time);
            // The index advances before the sprite is set, so with three names the order is 1, 2,
            // 0, 1, and the starting sprite is kept for the first wait.
            index++;
            if (index >= anims.Count)
            {
                index = 0;
            }

            sprite.spriteName = anims[index];
        }
    }
}
