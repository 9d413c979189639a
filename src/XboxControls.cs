using UnityEngine.Experimental.Input;
using UnityEngine;

public class XboxControls : MonoBehaviour
{
    public float horizontal;
    public float vertical;
    public Gamepad gamepad;
    // Start is called before the first frame update
    void Start()
    {
        gamepad = Gamepad.current;
    }

    // Update is called once per frame
    void Update()
    {
        // With no pad at start, the one that connects later is taken; until then nothing is read.
        if (gamepad == null) gamepad = Gamepad.current;
        if (gamepad == null) return;

        // Raw left stick axes, each in -1 to 1, which other scripts read from these fields.
        horizontal = gamepad.leftStick.ReadValue().x;
        vertical = gamepad.leftStick.ReadValue().y;
    }
}
