/*
 * A bus terminal's passenger waypoint, the type of GameManager.terminal.
 */
using UnityEngine;

public class PassengerWaypoint : MonoBehaviour
{
}
