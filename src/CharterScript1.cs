/*
 * CharterScript's waypoint walker, with no changes, under another name.
 */
using UnityEngine;

public class CharterScript1 : CharterScript {
}
