/*
 * Picks one phrase at random for the loading screen, then counts loadingTime down each frame and,
 * once it drops below zero, loads the level saved under LevelReached, falling back to build index
 * 2 for lower values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public float loadingTime = 3; //durata loading
    string frase = "";
    public Text phraseText;
    public List<string> frasi;
    // Start is called before the first frame update
    void Start()
    {
        // These are appended to whatever the list already holds, so entries set in the Inspector
        // also stay in the draw.
        frasi.Add("laying down on the sofa, with air conditioner and computer");
        frasi.Add("when you can shit in peace");
        frasi.Add("when you're driving alone");
        frasi.Add("when you're in your room and the door is closed");
        frasi.Add("sofa and Netflix");
        frasi.Add("in the shower");
        frasi.Add("when you're listening your favourite music");
        frasi.Add("when you're on the sofa watching tv");
        frasi.Add("where you have your personal space");
        frasi.Add("where you can relax");
        frasi.Add("in your sofa, watching tv with your wife");
        frasi.Add("where you can smell a familiar perfume");
        frasi.Add("where you lay down in your bed with your pc");
        frasi.Add("listening your entire favourite album without being interrupted");
        frasi.Add("when you can stay in the bathroom near the heater");
        frasi.Add("when you can sleep in silence, on a comfy bed");
        frasi.Add("when you can have breakfast in your pajamas");
        frasi.Add("playing videogames naked");
        // The integer overload excludes the upper bound, so with only these 18 entries index runs
        // from 0 to 17.
        int index = Random.Range(0, frasi.Count);
        Debug.Log(index);
        frase = frasi[index];
        phraseText.text = frase;
    }

    // Update is called once per frame
    void Update()
    {
        loadingTime -= Time.deltaTime;
        if (loadingTime < 0)
        {
            // An unsaved key reads as 0, so a fresh save, or the wrap to 0 after the last scene,
            // starts at build index 2.
            if (PlayerPrefs.GetInt("LevelReached") < 2)
            {
                SceneManager.LoadScene(2);
            }
            else
            {
                SceneManager.LoadScene(PlayerPrefs.GetInt("LevelReached"));
            }
        } 
    }
}
