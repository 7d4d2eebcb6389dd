/*
 * Holds the first stone pile. AddStone1 spawns stonePrefab copies stacked upward from basePosition
 * while the round runs and fewer than 10 exist. BreakStones1 destroys every spawned copy and
 * resets the count. stones and spawnedStones change together, so the count matches the objects on
 * screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stone1 : MonoBehaviour
{
    public GameObject stonePrefab;           //生成する石
    public int stones=0;                           //積んだ数

    private Vector3 basePosition = new Vector3(-7, -4.3f, 0f); //基準
    private List<GameObject> spawnedStones = new List<GameObject>(); //生成した石
    public GameManager gameManager;

    public void AddStone1()
    {
        if (gameManager.IsGameStarted() && stones < 10 && gameManager.GetTime()>0)
        {
            // Each stone sits 0.3 above the one below it; with stones = 3 the new one lands at y =
            // -4.3 + 0.9 = -3.4.
            Vector3 newPosition = new Vector3(basePosition.x, basePosition.y + (stones * 0.3f), basePosition.z);
            GameObject newStone = Instantiate(stonePrefab, newPosition, Quaternion.identity);
            spawnedStones.Add(newStone);
            stones++;
        }
    }

    public int StoneCount1()
    {
        return stones;
    }


    public void BreakStones1()
    {

        foreach (GameObject stone in spawnedStones)
        {
            Destroy(stone);
        }
        spawnedStones.Clear();
        stones = 0;

    }
}
