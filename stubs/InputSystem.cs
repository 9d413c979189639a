// Stand-in for the engine's early input package (UnityEngine.Experimental.Input): the gamepad members
// that the scripts call. The player makes the one Gamepad and presses its buttons.
namespace UnityEngine.Experimental.Input
{
    public class Gamepad
    {
        public static Gamepad current;

        public readonly ButtonControl startButton = new ButtonControl();
        public readonly ButtonControl buttonSouth = new ButtonControl();
        public readonly ButtonControl buttonNorth = new ButtonControl();
        public readonly ButtonControl buttonWest = new ButtonControl();
        public readonly ButtonControl buttonEast = new ButtonControl();
        public readonly StickControl leftStick = new StickControl();
    }

    public class ButtonControl
    {
        private int pressedFrame = -1;

        public bool wasPressedThisFrame => pressedFrame == Time.frameCount;

        // Not the package's API: a press that lasts the next frame.
        public void Press() => pressedFrame = Time.frameCount + 1;
    }

    public class StickControl
    {
        // Not the package's API: where the player holds the stick until it is moved.
        public Vector2 value;

        public Vector2 ReadValue() => value;
    }
}
