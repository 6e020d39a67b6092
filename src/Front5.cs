using UnityEngine;

/// <summary>
/// A forward officer with its own statics b and d.
/// </summary>
public class Front5 : FrontOfficer<Front5> {
}
