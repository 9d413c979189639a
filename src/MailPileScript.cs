/*
 * Runs one mail pile: on a random timer it gains letters, its sprite shows how full it is, and
 * while the courier stands in its trigger it spawns one letter child at a time and grades the
 * face-button press for it. Spawning sets isSorting and activeLetter, and the next press clears
 * both, removes one letter from currentMail and updates the shared MultiplierScript. The spawned
 * LetterScript reads sortIsAvailable from here and handles the throw and score for the same press.
 */
using UnityEngine;
using UnityEngine.Experimental.Input;

public class MailPileScript : MonoBehaviour
{

    /// <summary>
    /// Set and cleared by the Player trigger below; it gates spawning and grading here and the
    /// input of this pile's letters.
    /// </summary>
    public bool sortIsAvailable;

    public MailpileCheck checkScript;
    
    public MultiplierScript multiplierScript;

    private AudioSource AudioS;

    public Gamepad gamepad;


    /// <summary>
    /// True while a spawned letter waits for its button press; blocks another spawn until then.
    /// </summary>
    public bool isSorting;

    public bool mailIsInPile;

    public GameObject letterX;
    public GameObject letterY;
    public GameObject letterB;
    public GameObject letterA;

    public Sprite post0;
    public Sprite post1;
    public Sprite post2;
    public Sprite post3;
    public Sprite post4;
    

    private float addMailTimer;
    public float nextMailTimer;

    private float mailCD;

    private int mailToAdd;
    public int  currentMail;

    private Transform spawnPosition;

    public int randomnumber;

    /// <summary>
    /// Tag of the letter now waiting (A, B, X or Y); set to null after each press.
    /// </summary>
    public string  activeLetter;

    private SpriteRenderer sr;



    // Start is called before the first frame update
    void Start()
    {
        sortIsAvailable = false;
        gamepad = Gamepad.current;

        addMailTimer = 3f;
        currentMail = 0;
        spawnPosition = gameObject.transform;

        sr = GetComponent<SpriteRenderer>();

        nextMailTimer = 0f;

        // Minimum gap in seconds between one press and the next spawn.
        mailCD = 0.4f;

        isSorting = false;

        AudioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        if (currentMail > 0){
            mailIsInPile = true;
        }else{
            mailIsInPile = false;
        }

        // Fill levels: 0 or fewer is post0, 1 to 3 post1, 4 to 6 post2, 7 to 10 post3, 11 and more
        // post4.
        if(currentMail <= 0){
            sr.sprite = post0;
        }else if(currentMail > 0 && currentMail <= 3){
            sr.sprite = post1;
        }else if(currentMail > 3 && currentMail <= 6){
            sr.sprite = post2;
        }else if(currentMail > 6 && currentMail <= 10){
            sr.sprite = post3;
        }else if(currentMail > 10){
            sr.sprite = post4;
        }

        //Randomize letters
        randomnumber = Random.Range(0,4);

        // Integer Random.Range excludes the upper bound, so each delivery adds 3, 4 or 5 letters
        // and randomnumber is 0 to 3; both are rolled every frame but used only when needed.
        mailToAdd = Random.Range(3,6);


        addMailTimer = addMailTimer - Time.deltaTime;

        if(addMailTimer < 0){
            currentMail = currentMail + mailToAdd;
            // The first delivery comes after 3 seconds, each later one after a whole 6 to 11
            // seconds.
            addMailTimer = Random.Range(6,12);
        }

        nextMailTimer = nextMailTimer - Time.deltaTime;

        // Needs the courier present, no letter waiting, mail in the pile and the 0.4 second
        // cooldown passed; randomnumber 0 to 3 then picks A, B, X or Y.
        if(sortIsAvailable == true && isSorting == false && mailIsInPile == true && nextMailTimer < 0){

            

            if(randomnumber == 0){
                GameObject letter = Instantiate(letterA, spawnPosition);
                letter.transform.parent = gameObject.transform;
                activeLetter = "A";
                nextMailTimer = mailCD;
                isSorting = true;
                
            }

            if(randomnumber == 1){
                GameObject letter = Instantiate(letterB, spawnPosition);
                letter.transform.parent = gameObject.transform;
                activeLetter = "B";
                nextMailTimer = mailCD;
                isSorting = true;
            }

            if(randomnumber == 2){
                GameObject letter = Instantiate(letterX, spawnPosition);
                letter.transform.parent = gameObject.transform;
                activeLetter = "X";
                nextMailTimer = mailCD;
                isSorting = true;
            }

            if(randomnumber == 3){
                GameObject letter = Instantiate(letterY, spawnPosition);
                letter.transform.parent = gameObject.transform;
                activeLetter = "Y";
                nextMailTimer = mailCD;
                isSorting = true;
            }

        }

        

        // With no pad at start, the one that moved the courier here is taken.
        if(gamepad == null){
            gamepad = Gamepad.current;
        }

        // Each pressed face button takes one letter from the pile. A match with activeLetter adds
        // one to the streak; any other press, including one made before a letter has spawned
        // (activeLetter null), resets the streak to 0 and the multiplier to 1 and takes one HP.
        if(currentMail > 0 && sortIsAvailable == true){
            
            if(gamepad.buttonSouth.wasPressedThisFrame && activeLetter == "A"){
            isSorting = false;
            currentMail = (currentMail -1);
            multiplierScript.currMultiCount = multiplierScript.currMultiCount + 1;
            activeLetter = null;
            AudioS.Play();
            }else if(gamepad.buttonSouth.wasPressedThisFrame && activeLetter != "A"){
            isSorting = false;
            currentMail = (currentMail - 1);
            multiplierScript.currMultiCount = 0;
            multiplierScript.multiplierCountInt = 1;
            multiplierScript.HP = multiplierScript.HP - 1;
            activeLetter = null;
            AudioS.Play();
            }

            if(gamepad.buttonNorth.wasPressedThisFrame && activeLetter == "Y"){
                isSorting = false;
                currentMail = (currentMail - 1);
                multiplierScript.currMultiCount = multiplierScript.currMultiCount + 1;
                activeLetter = null;
                AudioS.Play();
            }else if(gamepad.buttonNorth.wasPressedThisFrame && activeLetter != "Y"){
                isSorting = false;
                currentMail = (currentMail - 1);
                multiplierScript.currMultiCount = 0;
                multiplierScript.multiplierCountInt = 1;
                multiplierScript.HP = multiplierScript.HP - 1;
                activeLetter = null;
                AudioS.Play();
            }
            
            if(gamepad.buttonWest.wasPressedThisFrame && activeLetter == "X"){
                isSorting = false;
                currentMail = (currentMail - 1);
                multiplierScript.currMultiCount = multiplierScript.currMultiCount + 1;
                activeLetter = null;
                AudioS.Play();
            }else if(gamepad.buttonWest.wasPressedThisFrame && activeLetter != "X"){
                isSorting = false;
                currentMail = (currentMail - 1);
                multiplierScript.currMultiCount = 0;
                multiplierScript.multiplierCountInt = 1;
                multiplierScript.HP = multiplierScript.HP - 1;
                activeLetter = null;
                AudioS.Play();
            }

            if(gamepad.buttonEast.wasPressedThisFrame && activeLetter == "B"){
                isSorting = false;
                currentMail = (currentMail - 1);
                multiplierScript.currMultiCount = multiplierScript.currMultiCount + 1;
                activeLetter = null;
                AudioS.Play();
            }else if(gamepad.buttonEast.wasPressedThisFrame && activeLetter != "B"){
                isSorting = false;
                currentMail = (currentMail - 1);
                multiplierScript.currMultiCount = 0;
                multiplierScript.multiplierCountInt = 1;
                multiplierScript.HP = multiplierScript.HP - 1;
                activeLetter = null;
                AudioS.Play();
            }

            

        }

    }

    /// <summary>
    /// Only the Player tag is checked; other colliders entering or leaving do not change
    /// sortIsAvailable.
    /// </summary>
    void OnTriggerEnter2D(Collider2D player){

        //colide against player
        if (player.tag == "Player")
        {
            sortIsAvailable = true;
        }
    
    }


    void OnTriggerExit2D(Collider2D player){

         if (player.tag == "Player"){
            sortIsAvailable = false;
        }
    }


}
