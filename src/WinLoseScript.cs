/*
 * Each frame, checks whether MailCounting's currentScaleChange equals 1 or MultiplierScript's HP
 * equals 0. When either holds, it flags the character as game over, mutes the main music, plays
 * its own clip, shows the final score and brings its sprite and canvas to the front. Start must
 * run first to cache these components and hide them behind other content.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinLoseScript : MonoBehaviour {

    public character_script cs;
    public MailCounting countScript;
    public MultiplierScript scoreScript;

    int loseCondition;
    int otherLoseCondition;

    bool musicPlayed;


    SpriteRenderer sr;
    Canvas cv;

    AudioSource AudioS;

    public AudioSource MainMusic;


    Text finalScoreText;


    // Use this for initialization
    void Start()
    {
        //set lose conditions
        loseCondition = 1;
        otherLoseCondition = 0;

        sr = GetComponent<SpriteRenderer>();
        cv = GetComponentInChildren<Canvas>();
        finalScoreText = GetComponentInChildren<Text>();

        //invisible at start
        sr.sortingOrder = -10;
        cv.sortingOrder = -10;

        AudioS = GetComponent<AudioSource>();
        musicPlayed = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Both conditions lead to the same end screen, and this block runs again on every frame
        // while either stays true.
        if (loseCondition == countScript.currentScaleChange || otherLoseCondition == scoreScript.HP)
        {
            cs.gameOver = true;
            //win
            if(!musicPlayed)
            {
                // musicPlayed keeps the clip from restarting each frame.
                MainMusic.volume = 0;
                AudioS.Play();
                musicPlayed = true;
            }


            //score visible on win
            finalScoreText.text = "Your Score: " + scoreScript.scorecount;
            GameObject scoreText = GameObject.Find("ScoreText");
            // GameObject.Find returns only active objects, so once this is deactivated, later
            // frames get null.
            if (scoreText != null)
            {
                scoreText.SetActive(false);
            }

            //become visible
            sr.sortingOrder = 10;
            // The canvas sits one above the sprite so the score text draws over it.
            cv.sortingOrder = 11;
        }

    }
}
