/*
 * Loads "GameScene" again, recreating every object in it with fresh values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Retry : MonoBehaviour
{
    public void RetryGame()
    {
        SceneManager.LoadScene("GameScene");
    }
}
