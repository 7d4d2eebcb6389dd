/*
 * Keeps the top pile. AddStone5 spawns a stone above the previous one during a live round, capped
 * at 10. BreakStones5 destroys all spawned stones and sets stones to 0 so the next stack starts
 * from basePosition.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stone5 : MonoBehaviour
{
    public GameObject stonePrefab;
    public int stones = 0;

    private Vector3 basePosition = new Vector3(5, 1.7f, 0f);
    private List<GameObject> spawnedStones = new List<GameObject>(); //生成した石記録
    public GameManager gameManager;

    public void AddStone5()
    {
        if (gameManager.IsGameStarted() && stones < 10 && gameManager.GetTime() > 0)
        {
            // With stones = 5 the new stone sits at y = 1.7 + 1.5 = 3.2.
            Vector3 newPosition = new Vector3(basePosition.x, basePosition.y + (stones * 0.3f), basePosition.z);
            GameObject newStone = Instantiate(stonePrefab, newPosition, Quaternion.identity);
            spawnedStones.Add(newStone);
            stones++;
        }
    }

    public int StoneCount5()
    {
        return stones;
    }

    public void BreakStones5()
    {

        foreach (GameObject stone in spawnedStones)
        {
            Destroy(stone);
        }
        spawnedStones.Clear();
        stones = 0;

    }
}
