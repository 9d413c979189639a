/*
 * Holds the score, streak, multiplier and HP that MailPileScript and LetterScript write to, and
 * shows them each frame through UI texts and tagged sprites whose sorting order is raised or
 * lowered. Six correct sorts in a row raise the multiplier by one and restart the streak.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierScript : MonoBehaviour
{
    public GameObject HpMang;

    public int currMultiCount;
    public int multiplierCountInt;
    public Text multiText;


    /// <summary>
    /// Starts at 3; each wrong press in MailPileScript takes one.
    /// </summary>
    public int HP;

    public Text scoreText;

    public int scorecount;

    private AudioSource AudioS;

    // Start is called before the first frame update
    void Start()
    {

        GameObject.FindGameObjectWithTag("multim1").GetComponent<SpriteRenderer>().sortingOrder = -2;
        GameObject.FindGameObjectWithTag("multim2").GetComponent<SpriteRenderer>().sortingOrder = -2;
        GameObject.FindGameObjectWithTag("multim3").GetComponent<SpriteRenderer>().sortingOrder = -2;
        GameObject.FindGameObjectWithTag("multim4").GetComponent<SpriteRenderer>().sortingOrder = -2;
        GameObject.FindGameObjectWithTag("multim5").GetComponent<SpriteRenderer>().sortingOrder = -2;

        multiplierCountInt = 1;
        scorecount = 0;
        HP = 3;
        AudioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        // HP 2 raises hp1, 1 raises hp2 and 0 raises hp3 to order 5; nothing lowers them again, so
        // earlier ones stay raised.
        if(HP == 2){
            GameObject.FindGameObjectWithTag("hp1").GetComponent<SpriteRenderer>().sortingOrder = 5;
        }

        if(HP == 1){
            GameObject.FindGameObjectWithTag("hp2").GetComponent<SpriteRenderer>().sortingOrder = 5;
        }

        if(HP == 0){
            GameObject.FindGameObjectWithTag("hp3").GetComponent<SpriteRenderer>().sortingOrder = 5;
        }


        // Checked before the pips are set, so a streak of 6 is never shown: the sixth correct sort
        // gives multiplier 2 and streak 0, and all five pips go back to order -2.
        if (currMultiCount == 6){
            multiplierCountInt ++;
            AudioS.Play();
            currMultiCount = 0;
        }

        multiText.text = "x" + multiplierCountInt;
        scoreText.text = "Score: " + scorecount;

        Debug.Log(scorecount);


        if(currMultiCount >= 1){
        SetSortingOrder("multim1", 2);
        }else{
            SetSortingOrder("multim1", -2);
        }

        if(currMultiCount >= 2){
            SetSortingOrder("multim2", 2);
        }else{
            SetSortingOrder("multim2", -2);
        }

        if(currMultiCount >= 3){
            SetSortingOrder("multim3", 2);
        }else{
            SetSortingOrder("multim3", -2);
        }

        if(currMultiCount >= 4){
            SetSortingOrder("multim4", 2);
        }else{
            SetSortingOrder("multim4", -2);
        }

        if(currMultiCount >= 5){
            SetSortingOrder("multim5", 2);
        }else{
            SetSortingOrder("multim5", -2);
        }

    
    }

    /// <summary>
    /// Looks the sprite up by tag on every call, so objects tagged multim1 to multim5 must exist in
    /// the scene.
    /// </summary>
    private void SetSortingOrder(string tag, int sortingOrder)
    { 
        GameObject.FindGameObjectWithTag(tag).GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
    }


}
