using UnityEngine;

/// <summary>
/// The forward officer: PoliceDemo under the name the fight scripts use, beside Back, Left and Right.
/// </summary>
public class Front : PoliceDemo {
}
