using UnityEngine.Experimental.Input;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneScript : MonoBehaviour
{
    Gamepad gamepad;

    // Start is called before the first frame update
    void Start()
    {
        // Captures whichever gamepad is current at start; pads connected later are ignored.
        gamepad = Gamepad.current;
    }

    // Update is called once per frame
    void Update()
    {
        if(gamepad != null && gamepad.startButton.wasPressedThisFrame){
        }
    }
}
