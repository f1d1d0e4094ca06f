/*
 * Lowers the sorting order of every SpriteRenderer under enemy by layerOrderChange when the
 * player's Z drops below the enemy's, and raises it back when it no longer is, optionally after a
 * 0.34 s delay. Changes happen only when the comparison flips, so the offset is applied once per
 * crossing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class changeLayerOrder : MonoBehaviour
{
    public int layerOrderChange = 20;
    public Transform player;
    public Transform enemy;
    
    private SpriteRenderer[] spriteRenderers;
    private bool isPlayerBelowEnemy;
    
    public bool delayed;

    void Start()
    {
        // Renderers are collected once here, so sprites added under enemy later are not adjusted.
        spriteRenderers = enemy.GetComponentsInChildren<SpriteRenderer>();
    }

    void Update()
    {
        // isPlayerBelowEnemy starts false, so a player who is already below on the first frame
        // causes an immediate decrease, 20 by default.
        bool playerIsBelow = player.position.z < enemy.position.z;

        if (isPlayerBelowEnemy != playerIsBelow)
        {
            isPlayerBelowEnemy = playerIsBelow;

            if (isPlayerBelowEnemy)
            {
                foreach (SpriteRenderer renderer in spriteRenderers)
                {
                    if(delayed)
                    {
                        // With delayed set, each renderer gets its own coroutine; crossing back
                        // within 0.34 s queues the opposite change behind it, and both changes
                        // still apply.
                        StartCoroutine(delayedChangeOn(renderer));
                    }
                    else
                    {
                        renderer.sortingOrder -= layerOrderChange;
                    }
                    
                }
            }
            else
            {
                foreach (SpriteRenderer renderer in spriteRenderers)
                {
                    if(delayed)
                    {
                        StartCoroutine(delayedChangeOff(renderer));
                    }
                    else
                    {
                        renderer.sortingOrder += layerOrderChange;
                    }
                }
            }
        }
    }

    
    private IEnumerator delayedChangeOn(SpriteRenderer renderer)
    {
        yield return new WaitForSeconds(0.34f);
        renderer.sortingOrder -= layerOrderChange;
    }
    private IEnumerator delayedChangeOff(SpriteRenderer renderer)
    {
        yield return new WaitForSeconds(0.34f);
        renderer.sortingOrder += layerOrderChange;
    }
}
