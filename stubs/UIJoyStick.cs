// Stand-in for the on-screen joystick widget of the user-interface kit; the scripts call none of
// its members.
using UnityEngine;

public class UIJoyStick : MonoBehaviour { }
