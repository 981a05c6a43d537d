/*
 * Loads a StartApp ad on start. On Escape, it quits the application unless onBackPressed returns
 * true.
 */
using UnityEngine;

/// <summary>
/// Start app back plugin.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour
{
	void Start ()
	{
		StartApp.StartAppWrapper.loadAd ();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (StartApp.StartAppWrapper.onBackPressed (gameObject.name) == false)
				exit ();
		}
	}

	void exit ()
	{
		Application.Quit ();
	}
}
