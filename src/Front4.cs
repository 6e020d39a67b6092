using UnityEngine;

/// <summary>
/// A forward officer with its own statics canFight and d.
/// </summary>
public class Front4 : FrontOfficer<Front4> {
}
