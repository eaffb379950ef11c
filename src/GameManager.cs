using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    bool victory = false;
    public float timeForLvl = 10;
    /// <summary>
    /// Static so TouchComponent can read and change level state without holding a reference.
    /// </summary>
    public static float timeLeft = 10;
    public Text TimerText;

    public GameObject[] PropList = null;
    public static int activeProps = 1;

    public static bool EndLevel;

    public GameObject menu;
    public GameObject menuText;
    public GameObject nextButton;

    // Start is called before the first frame update
    void Start()
    {
        timeLeft = timeForLvl;
        Debug.Log("Searching for props");
        PropList = GameObject.FindGameObjectsWithTag("Prop");
        // Counts only props tagged "Prop" and active at start; the level is won when this reaches
        // zero.
        activeProps = PropList.Length;
        EndLevel = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!EndLevel)
        {
            timeLeft -= Time.deltaTime;
            TimerText.text = "Time Left: " + timeLeft;
        }
        else
        {
            // Once EndLevel is set, GameOver and ShowMenu run again every frame.
            GameOver();
        }
        // After a timeout the timer stops, but timeLeft stays negative, so this keeps firing too.
        if (timeLeft < 0)
        {
            GameOver();
        }

        // A win is checked after the failure checks, so a level that has failed can't be won;
        // it sets victory before ShowMenu reads it.
        if (activeProps == 0 && !EndLevel)
        {
            Victory();
        }
    }

    public void GameOver()
    {
        Debug.Log("Game Over");
        EndLevel = true;
        ShowMenu();
    }

    public void NewGame()
    {
        PlayerPrefs.SetInt("LevelReached", 0);
        Nextlevel();
    }
    void Victory()
    {
        Debug.Log("Victory!");
        EndLevel = true;
        victory = true;
        // Saves the next build index, 0 past the last scene; Loading opens it when it is 2 or more.
        PlayerPrefs.SetInt("LevelReached", (SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);

        ShowMenu();
    }
    public void Replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Nextlevel()
    {
        // Scene 1 is the loading scene, which picks the level from LevelReached.
        SceneManager.LoadScene(1);
    }
    public void Quit()
    {
        SceneManager.LoadScene(0);
    }
    void ShowMenu()
    {
        menu.SetActive(true);
        Text Buttontext = menuText.GetComponent<Text>();
        if (victory)
        {
            Buttontext.text = "You won!";
        }
        else
        {
            // On failure the next button is hidden, so only replay or quit remain.
            nextButton.SetActive(false);
            Buttontext.text = "Level failed";
        }
    }
}
