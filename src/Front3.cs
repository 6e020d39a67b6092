using UnityEngine;

/// <summary>
/// A forward officer with its own statics canFight and d.
/// </summary>
public class Front3 : FrontOfficer<Front3> {
}
