/*
 * Keeps the second pile. AddStone2 instantiates a stone 0.3 higher per existing stone, while the
 * round is live and fewer than 10 are stacked. BreakStones2 destroys all of them and sets the
 * count back to 0. The public stones field is read directly by Oni.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stone2 : MonoBehaviour
{
    public GameObject stonePrefab;
    public int stones = 0;

    private Vector3 basePosition = new Vector3(-4, -2.8f, 0f); //積む場所
    private List<GameObject> spawnedStones = new List<GameObject>(); //生成した石
    public GameManager gameManager;



    public void AddStone2()
    {
        if(gameManager.IsGameStarted() && stones < 10 && gameManager.GetTime() > 0)
        {
            // With stones = 3 the new stone goes to y = -2.8 + 0.9 = -1.9.
            Vector3 newPosition = new Vector3(basePosition.x, basePosition.y + (stones * 0.3f), basePosition.z);  //basePosition＋積んだ数０．３
            GameObject newStone = Instantiate(stonePrefab, newPosition, Quaternion.identity);
            spawnedStones.Add(newStone);
            stones++;
        }
        


    }
    public int StoneCount2()
    {
        return stones;
    }

    public void BreakStones2()
    {

        foreach (GameObject stone in spawnedStones)
        {
            Destroy(stone); // 石の削除
        }
        spawnedStones.Clear();
        stones = 0;

    }
}
