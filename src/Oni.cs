/*
 * Moves the player character between five pile slots with W and S. On Space, while time remains,
 * it scores and clears the pile at the current slot. The slot index 0-4 picks both the screen
 * position from positions and which of Stone1 to Stone5 is used. Breaking reads the count, passes
 * it to GameManager.AddScore, then empties the pile, so the count must be read before the break.
 */
using UnityEngine;
using System.Collections;  

public class Oni : MonoBehaviour
{

    public Stone1 Stone1;
    public Stone2 Stone2;
    public Stone3 Stone3;
    public Stone4 Stone4;
    public Stone5 Stone5;
    public GameManager gameManager;
    /// <summary>
    /// Index order matches Stone1 to Stone5. Each step up adds 3 to x and 1.5 to y.
    /// </summary>
    private Vector3[] positions =     //積む場所
    {
        new Vector3(-6,-3.5f,0),
        new Vector3(-3, -2,0),
        new Vector3(0, -0.5f, 0),
        new Vector3(3, 1, 0),
        new Vector3(6, 2.5f, 0)
    };

    private int nowPosition = 2; //真ん中からスタート
    private SpriteRenderer spriteRenderer;
    public  Sprite oni;
    public  Sprite onib;

    void Start()
    {
        transform.position = positions[nowPosition];
        spriteRenderer = GetComponent<SpriteRenderer>();
        oni = spriteRenderer.sprite;
    }

    void Update()
    {
        // Keys are checked in an else-if chain, so at most one action happens per frame. W wins
        // over S, and both win over Space.
        if (Input.GetKeyDown(KeyCode.W))  // Wキーで上に移動
        {
            MoveUp();
        }
        else if (Input.GetKeyDown(KeyCode.S)) //Sキーで下に移動
        {
            MoveDown();
        }

        else if (Input.GetKeyDown(KeyCode.Space)&& gameManager.GetTime() > 0)
        {
            // A pile holding 10 is skipped, so Space at that slot does nothing.
            if (nowPosition == 0 && Stone1.stones<10)
            {
                int stonesCount = Stone1.StoneCount1();
                gameManager.AddScore(stonesCount);
                Stone1.BreakStones1();
                StartCoroutine(changeSprite());
            }
            else if (nowPosition == 1 && Stone2.stones <10)
            {
                int stonesCount = Stone2.StoneCount2();
                gameManager.AddScore(stonesCount);
                Stone2.BreakStones2();
                StartCoroutine(changeSprite());
            }
            else if (nowPosition == 2 && Stone3.stones < 10)
            {
                int stonesCount = Stone3.StoneCount3();
                gameManager.AddScore(stonesCount);
                Stone3.BreakStones3();
                StartCoroutine(changeSprite());
            }
            else if (nowPosition == 3 && Stone4.stones < 10)
            {
                int stonesCount = Stone4.StoneCount4();
                gameManager.AddScore(stonesCount);
                Stone4.BreakStones4();
                StartCoroutine(changeSprite());
            }
            else if (nowPosition == 4 && Stone5.stones < 10)
            {
                int stonesCount = Stone5.StoneCount5();
                gameManager.AddScore(stonesCount);
                Stone5.BreakStones5();
                StartCoroutine(changeSprite());
            }

        }



    }
  


    void MoveUp()
    {
        // Clamped to the last index, so W at slot 4 leaves the character in place.
        if (nowPosition < positions.Length - 1)
        {
            nowPosition++;
            transform.position = positions[nowPosition];
        }
    }

    void MoveDown()
    {
        // Clamped at 0, so S at the bottom slot does nothing.
        if (nowPosition > 0)
        {
            nowPosition--;
            transform.position = positions[nowPosition];
        }
    }
   
    IEnumerator changeSprite()
    {

        spriteRenderer.sprite = onib;
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.sprite = oni;


    }




}
