using UnityEngine;

/// <summary>
/// The four S-K-A-T-E spots of a level, each carrying a SKATEScript.
/// </summary>
public class SkateParentScript : MonoBehaviour {
	public Transform[] SkateSpots = new Transform[4];
}
