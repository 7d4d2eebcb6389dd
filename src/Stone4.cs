/*
 * Keeps the fourth pile. AddStone4 stacks a new stone 0.3 higher each time while the game runs and
 * fewer than 10 exist. BreakStones4 destroys the whole stack and resets the count, keeping the
 * list and the count matched.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stone4 : MonoBehaviour
{
    public GameObject stonePrefab;
    public int stones = 0;

    private Vector3 basePosition = new Vector3(2, 0.2f, 0f); //元座標
    private List<GameObject> spawnedStones = new List<GameObject>(); //生成した石を記録
    public GameManager gameManager;

    public void AddStone4()
    {
        if (gameManager.IsGameStarted() && stones < 10 && gameManager.GetTime() > 0)
        {
            // With stones = 2 the new stone goes to y = 0.2 + 0.6 = 0.8.
            Vector3 newPosition = new Vector3(basePosition.x, basePosition.y + (stones * 0.3f), basePosition.z);
            GameObject newStone = Instantiate(stonePrefab, newPosition, Quaternion.identity);
            spawnedStones.Add(newStone);
            stones++;
        }
    }

    public int StoneCount4()
    {
        return stones;
    }

    public void BreakStones4()
    {

        foreach (GameObject stone in spawnedStones)
        {
            Destroy(stone);
        }
        spawnedStones.Clear();
        stones = 0;

    }
}
