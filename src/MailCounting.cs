/*
 * Sums the mail waiting in the four piles each frame and shows it as a bar whose x-scale is the
 * total over 60, capped at 1; for example 30 letters give a scale of 0.5.
 */
using UnityEngine;

public class MailCounting : MonoBehaviour
{
    public GameObject MailPile1;
    public GameObject MailPile2;
    public GameObject MailPile3;
    public GameObject MailPile4;
    private int currentMailP1;
    private int currentMailP2;
    private int currentMailP3;
    private int currentMailP4;
    private AudioSource AudioS;

    public float totalCurrentMail;

    private float maxMail;

    private Vector3 scaleValue;

    public float currentScaleChange;

    public character_script gameOverScript;

    // Start is called before the first frame update
    void Start()
    {
        maxMail = 60f;
        AudioS = GetComponent<AudioSource>();
        
    }

    // Update is called once per frame
    void Update()
    {

        currentMailP1 = MailPile1.GetComponent<MailPileScript>().currentMail;
        currentMailP2 = MailPile2.GetComponent<MailPileScript>().currentMail;
        currentMailP3 = MailPile3.GetComponent<MailPileScript>().currentMail;
        currentMailP4 = MailPile4.GetComponent<MailPileScript>().currentMail;
        totalCurrentMail = currentMailP1 + currentMailP2 + currentMailP3 + currentMailP4;

        currentScaleChange = totalCurrentMail / maxMail;

        if(currentScaleChange > 1){
            currentScaleChange = 1;
        }

        // The sound starts for 46 to 59 letters, when the total passes 45 but the bar is not yet
        // full, and only outside game over; it is not restarted while still playing.
        if(AudioS.isPlaying == false && totalCurrentMail > 45 && currentScaleChange != 1 && gameOverScript.gameOver == false){
            AudioS.Play();
        }

        Debug.Log(currentScaleChange);

        scaleValue = new Vector3(currentScaleChange, 1f, 1f);
        gameObject.transform.localScale = scaleValue;

    }
}
