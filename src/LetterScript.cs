/*
 * Moves one spawned letter from its pile to a bin when a face button is pressed, scores it on
 * arrival and then destroys it. The parent MailPileScript says whether the courier is at this pile
 * and grades the same press. This component picks the path: the button matching the letter's tag
 * (South/A, North/Y, West/X, East/B) uses the coloured curve, and any other button uses TrashCurve
 * with a sound.
 */
using UnityEngine;
using UnityEngine.Experimental.Input;

public class LetterScript : MonoBehaviour
{
    public Gamepad gamepad;

    public MultiplierScript ScoreScript;

    /// <summary>
    /// Set once a button has picked a curve; after that no more presses are read, so a letter is
    /// thrown only once.
    /// </summary>
    private bool thrown;

    /// <summary>
    /// Curve parameter from 0 to 1, advanced by throwspeed each frame rather than by elapsed time.
    /// </summary>
    private float time;

    /// <summary>
    /// True when the press did not match the tag; such a letter still flies and is destroyed but
    /// adds no score.
    /// </summary>
    private bool trashthrow;

    public float throwspeed;
    public BezierCurve curve;

    public GameObject StarThing;

    private Animator spinAnim;

    private Color objColor;

    private Transform spawnStarPos;

    private AudioSource AudioS;

    private MailPileScript mpScript;
    
    private bool iscurrSorting;

    private SpriteRenderer sprenderer;

    // Start is called before the first frame update
    void Start()
    {
        gamepad = Gamepad.current;
        spinAnim = GetComponent<Animator>();
        time = 0f;
        // Overrides any Inspector value: at 0.02 per frame the letter reaches the 0.95 arrival
        // mark on about the 48th frame of flight.
        throwspeed = 0.02f;
        objColor = GetComponent<SpriteRenderer>().color;
        mpScript = GetComponentInParent<MailPileScript>();
        sprenderer = GetComponent<SpriteRenderer>();
        trashthrow = false;
        AudioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        // Copied from the parent pile each frame; it is true only while a Player collider is
        // inside that pile's trigger.
        iscurrSorting = mpScript.sortIsAvailable;

        if(!thrown){
            if(gamepad.buttonSouth.wasPressedThisFrame && gameObject.tag == "A" && iscurrSorting){
            thrown = true;
            // Curves are found by child name on the pile, so each pile needs GreenCurve,
            // YellowCurve, BlueCurve, RedCurve and TrashCurve.
            curve = transform.parent.Find("GreenCurve").GetComponent<BezierCurve>();
            }else if(gamepad.buttonSouth.wasPressedThisFrame && gameObject.tag != "A" && iscurrSorting){
            thrown = true;
            trashthrow = true;
            curve = transform.parent.Find("TrashCurve").GetComponent<BezierCurve>();
            AudioS.Play();
            }

            if(gamepad.buttonNorth.wasPressedThisFrame && gameObject.tag == "Y" && iscurrSorting){
                thrown = true;
                curve = transform.parent.Find("YellowCurve").GetComponent<BezierCurve>();
            }else if(gamepad.buttonNorth.wasPressedThisFrame && gameObject.tag != "Y" && iscurrSorting){
                thrown = true;
                trashthrow = true;
                curve = transform.parent.Find("TrashCurve").GetComponent<BezierCurve>();
                AudioS.Play();
            }

            if(gamepad.buttonWest.wasPressedThisFrame && gameObject.tag == "X" && iscurrSorting){
                thrown = true;
                curve = transform.parent.Find("BlueCurve").GetComponent<BezierCurve>();
            }
            else if(gamepad.buttonWest.wasPressedThisFrame && gameObject.tag != "X" && iscurrSorting){
                thrown = true;
                trashthrow = true;
                curve = transform.parent.Find("TrashCurve").GetComponent<BezierCurve>();
                AudioS.Play();
            }

            if(gamepad.buttonEast.wasPressedThisFrame && gameObject.tag == "B" && iscurrSorting){
                thrown = true;
                curve = transform.parent.Find("RedCurve").GetComponent<BezierCurve>();
            }
            else if(gamepad.buttonEast.wasPressedThisFrame && gameObject.tag != "B" && iscurrSorting){
                thrown = true;
                trashthrow = true;
                curve = transform.parent.Find("TrashCurve").GetComponent<BezierCurve>();
                AudioS.Play();
            }
            

            
        }

        // Before spinning starts (Speed still 0) the letter is visible only while the courier is
        // at this pile; once thrown, Speed is 1 and its colour is left alone.
        if (iscurrSorting == true && spinAnim.GetFloat("Speed") == 0){
            sprenderer.color = new Color(1,1,1,1);
        }else if(iscurrSorting == false && spinAnim.GetFloat("Speed") == 0){
            sprenderer.color = new Color(1,1,1,0);
        }
        
        if(thrown == true){
            spinAnim.SetFloat("Speed", 1);
        }

        if (curve != null)
        {
            Vector3 position = curve.GetPointAt(time);
            gameObject.transform.position = position;
            time += throwspeed;
            time = Mathf.Clamp01(time); // Ensure time is between 0 and 1

            if (time >= 0.95f)
            {
                if(trashthrow == false){
                    ScoreScript = GameObject.FindGameObjectWithTag("ScoreHandler").GetComponent<MultiplierScript>();
                    // The multiplier is read on arrival, so with multiplier 3 the letter adds 3 to
                    // scorecount.
                    ScoreScript.scorecount = ScoreScript.scorecount + ScoreScript.multiplierCountInt;
                }

                
                spawnStarPos = gameObject.transform;

                // Particles are cloned from the scene object named BinParticles, which must exist,
                // and unparented so that they outlive the letter.
                GameObject particles = Instantiate(GameObject.Find("BinParticles"), spawnStarPos);
                particles.transform.parent = null;
                Destroy(gameObject);
            }
        }
        
    }
    
}
