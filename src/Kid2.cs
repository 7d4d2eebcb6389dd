/*
 * Makes a kid add stones to the Stone2 pile after each random wait between minSpeed and maxSpeed
 * seconds, only while the game has started and time remains. Each add swaps to kid2 for 0.2 s. The
 * loop stops once StoneCount2 reaches 10.
 */
using UnityEngine;
using System.Collections;

public class Kid2 : MonoBehaviour
{
    public Stone2 stoneScript;
    public float minSpeed = 0.2f;
    public float maxSpeed = 1.0f;
    private SpriteRenderer spriteRenderer;
    public Sprite kid1;
    public Sprite kid2;
    public GameManager gameManager;
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Captures the sprite the renderer starts with, which ChangeSprite puts back after the
        // flash.
        kid1 = spriteRenderer.sprite;
        StartCoroutine(StackStones());
    }

    IEnumerator StackStones()
    {
        while (stoneScript.StoneCount2() < 10)
        {
            yield return new WaitForSeconds(Random.Range(minSpeed, maxSpeed));
            if(gameManager.IsGameStarted() && gameManager.GetTime()>0)
            {
                stoneScript.AddStone2();
                StartCoroutine(ChangeSprite());
            }
            
        }
    }

    IEnumerator ChangeSprite()
    {

            spriteRenderer.sprite = kid2;
            yield return new WaitForSeconds(0.2f);
            spriteRenderer.sprite = kid1;
        


    }
}
