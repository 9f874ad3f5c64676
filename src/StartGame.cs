/*
 * Awake sets a fixed Localization language before any Start in the scene runs.
 */
using UnityEngine;

public class StartGame : MonoBehaviour 
{
	#region MonoBehaviour functions
	void Awake()
	{
		Localization.language = "Tiếng Việt";
	}

	void Start()
	{
		
	}

	void Update()
	{
		
	}
	#endregion
}
