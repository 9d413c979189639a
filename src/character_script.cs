/*
 * Snaps the courier to one of four corner points or to its start point, chosen each frame from the
 * signs of the left stick read by XboxControls; during game over it stays at the start point.
 */
using UnityEngine;

public class character_script : MonoBehaviour
{
    public XboxControls xboxcont;
    private float horiz;
    private float vert;

    public MailPileScript mailScript;

    public bool gameOver;

    public Transform ur;
    public Transform ul;
    public Transform dr;
    public Transform dl;

    Vector3 NW;
    Vector3 SW;
    Vector3 NE;
    Vector3 SE;
    Vector3 characterneutral;
    string currentMail;

    // Start is called before the first frame update
    void Start()
    {
        // Positions are copied once here, so moving the corner transforms later does not move the
        // targets.
        characterneutral = gameObject.transform.position; 
        SW = dl.transform.position;
        NW = ul.transform.position;
        NE = ur.transform.position;
        SE = dr.transform.position;
        gameOver = false;
        
    }

    // Update is called once per frame
    void Update()
    {

        horiz = xboxcont.horizontal;
        vert = xboxcont.vertical;

        if(gameOver == false){

            // Both axes must be non-zero for a corner: for example -0.3, 0.8 gives NW, while 0.5,
            // 0 returns to the start point.
            if(horiz < 0 && vert < 0){
                gameObject.transform.position = SW;
                
            }else if(horiz > 0 && vert > 0){
                gameObject.transform.position = NE;
            }else if(horiz < 0 && vert > 0){
                gameObject.transform.position = NW;
            }else if(horiz > 0 && vert < 0){
                gameObject.transform.position = SE;
            }else{
                gameObject.transform.position = characterneutral;
            }

        Debug.Log("horiz: " + horiz + "vert: " + vert);
        }
        
        if(gameOver == true){
            gameObject.transform.position = characterneutral;
        }
    }
}
