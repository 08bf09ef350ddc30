using UnityEngine;

/// <summary>
/// The tricks of one S-K-A-T-E spot: rows of three trick names, unused ones empty.
/// </summary>
public class SKATEScript : MonoBehaviour {
	public string[][] AllTricks = new string[5][];
}
