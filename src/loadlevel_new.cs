/*
 * Loads the scene named in level_name as soon as the loading scene starts.
 */
using UnityEngine;

public class loadlevel_new : MonoBehaviour
{
	public static string level_name;
	
	public void Start ()
	{
		Application.LoadLevel(level_name);
	
	}
}
