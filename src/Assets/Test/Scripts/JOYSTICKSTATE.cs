// How yPickingSystem treats the floating joystick: AUTOACTIVE picks only while it is not shown, DESABLE always picks.
public enum JOYSTICKSTATE
{
    AUTOACTIVE = 0,
    DESABLE
}
