using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Experimental.Input;

public class BlackFade : MonoBehaviour
{
    private SpriteRenderer sr;
    private Gamepad gamepad;
    private float fadeTimer;

    public Scene Main;

    private bool startFade;

    // Start is called before the first frame update
    void Start()
    {
        fadeTimer = 0;
        gamepad = Gamepad.current;
        sr = GetComponent<SpriteRenderer>();
        startFade = false;
    }

    // Update is called once per frame
    void Update()
    {

        // With no pad at start, the one that connects later is taken.
        if(gamepad == null){
            gamepad = Gamepad.current;
        }

        if(gamepad != null && gamepad.startButton.wasPressedThisFrame){
            startFade = true;
        }

        if(startFade){
            fadeTimer += Time.deltaTime;

            // Clamped to exactly 1 so the equality test below can fire; a timer that overshoots
            // would never equal 1.
            if(fadeTimer > 1){
                fadeTimer = 1;
            }

            // Alpha rises with elapsed seconds, so the fade lasts one second after Start is
            // pressed.
            sr.color = new Color(1,1,1, fadeTimer);
        }

        if(fadeTimer == 1){
            SceneManager.LoadScene("MainScene");
        }

    }
}
