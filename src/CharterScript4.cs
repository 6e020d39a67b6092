/*
 * An unchanged CharterScript waypoint walker under a fourth name.
 */
using UnityEngine;

public class CharterScript4 : CharterScript {
}
