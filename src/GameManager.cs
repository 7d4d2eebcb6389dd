/*
 * Runs one 30-second round. Update waits for Space to set gameStarted, then counts timer down each
 * frame. Once it reaches zero, Update hides the play HUD and shows the result panel with the final
 * score. Other components poll IsGameStarted and GetTime to decide whether they may act, and call
 * AddScore with a pile size to turn it into points. Start hides the result widgets so only the HUD
 * shows before play.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{

    public Text text;  
    public TextMeshProUGUI time;
    public Text s;
    public Text score;
    public TextMeshProUGUI num;
    public Text ten;
    public Text clickspace;
    public GameObject resultBackground;
    public TextMeshProUGUI result;
    public Button toStart;
    public Button retry;


    /// <summary>
    /// Seconds left in the round; reloading the scene is what resets it to 30.
    /// </summary>
    private float timer = 30f;
    private int scoreValue = 0;
    private bool gameStarted = false;
    void Start()
    {
        UpdateTime();
        UpdateScore();
        result.gameObject.SetActive(false);
        toStart.gameObject.SetActive(false);
        retry.gameObject.SetActive(false);
        resultBackground.SetActive(false);
    }

    void Update()
    {
        if (!gameStarted)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                gameStarted = true;
                clickspace.gameObject.SetActive(false);
            }
        }
        else
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                // Clamp to zero: at timer 0.03 a 0.05 s frame would leave -0.02, which would show
                // as a negative time.
                if (timer < 0f)
                {
                    timer = 0f;
                }
                UpdateTime();
            }
            else
            {
                // This branch runs on every frame after time is up, so these calls and the result
                // text are reapplied each frame with the same outcome.
                text.gameObject.SetActive(false);
                time.gameObject.SetActive(false);
                s.gameObject.SetActive(false);
                score.gameObject.SetActive(false);
                num.gameObject.SetActive(false);
                ten.gameObject.SetActive(false);
                result.gameObject.SetActive(true);
                toStart.gameObject.SetActive(true);
                retry.gameObject.SetActive(true);
                resultBackground.SetActive(true);
                result.text = scoreValue.ToString()+"点";
            }
        }
    }

    void UpdateTime()
    {
        time.text = timer.ToString("F1");
    }

    public void AddScore(int stonesCount)
    {
        // Maps pile size to points: 1-3 gives 1, 4-6 gives 3, 7-8 gives 5, 9 gives 10. A size of 0
        // or above 9 leaves 0, so breaking an empty pile adds nothing. Example: 5 stones add 3.
        int points = 0;

        if (stonesCount >= 1 && stonesCount <= 3)
        {
            points = 1;
        }
        else if (stonesCount >= 4 && stonesCount <= 6)
        {
            points = 3;
        }
        else if (stonesCount >= 7 && stonesCount <= 8)
        {
            points = 5;
        }
        else if (stonesCount == 9)
        {
            points = 10;
        }

        scoreValue += points;
        UpdateScore();
    }

    void UpdateScore()
    {
        num.text = scoreValue.ToString();
    }

    public float GetTime()
    {
        return timer;
    }

    public bool IsGameStarted()
    {
        return gameStarted;
    }
}
