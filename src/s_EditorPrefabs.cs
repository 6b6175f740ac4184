using UnityEngine;

/// <summary>
/// The editor's own prefabs, placed with s_Editor.objIndex 99 and 98. Scene singleton set in
/// Awake.
/// </summary>
public class s_EditorPrefabs : MonoBehaviour
{
	public static s_EditorPrefabs instance = null;

	public GameObject pRandomBird;
	public GameObject pRandomBird_bounded;

	void Awake()
	{
		instance = this;
	}
}
