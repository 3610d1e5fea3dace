// Stand-in for the on-screen joystick asset (an input device): the host sets where the stick points.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float Horizontal;
    public float Vertical;
}
