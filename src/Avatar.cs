/*
 * Loads the avatar prefab for the selected character from Resources and attaches it under this
 * object.
 */
using UnityEngine;

public class Avatar : MonoBehaviour 
{
	#region MonoBehaviour functions
	private void Start()
	{
		loadAvatar ();
	}
	#endregion

	public void loadAvatar()
	{
		int id = (int)StUserCharacters.CharacterSelected;
		// The path is "Avatar/" plus the number, so character 3 loads "Avatar/3". If no resource
		// exists there, no avatar is added.
		Object cAvatar = Resources.Load (string.Format ("Avatar/{0}", id));
		if (cAvatar != null) 
		{
			GameObject temp = Instantiate(cAvatar) as GameObject;
			// The local transform is reset so the avatar sits at the parent's origin with unit
			// scale.
			temp.transform.parent = this.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.localEulerAngles = Vector3.zero;
			temp.transform.localPosition = Vector3.zero;
			temp.name = id.ToString();
		}
	}
}
