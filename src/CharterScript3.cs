/*
 * CharterScript's waypoint walker again, with nothing added or changed.
 */
using UnityEngine;

public class CharterScript3 : CharterScript {
}
