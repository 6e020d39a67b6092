using UnityEngine;

/// <summary>
/// A forward officer with its own statics canFight and d.
/// </summary>
public class Front2 : FrontOfficer<Front2> {
}
