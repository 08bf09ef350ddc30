using UnityEngine;

/// <summary>
/// One customizable part of the skater: its label in the skater screen and its items.
/// </summary>
[System.Serializable]
public class tmpfornow {
	public string name;
	public Transform[] Custom;
}
