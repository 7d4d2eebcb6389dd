/*
 * Loads "StartScene", leaving the current round and its state behind.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToStart : MonoBehaviour
{
    public void ToStartScene()
    {
        SceneManager.LoadScene("StartScene");
    }
}
