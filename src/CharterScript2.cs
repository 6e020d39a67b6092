/*
 * The same waypoint walker as CharterScript, under another name.
 */
using UnityEngine;

public class CharterScript2 : CharterScript {
}
