/*
 * Singleton that keeps its GameObject across scene loads and holds a backScene name.
 */
using UnityEngine;

public class RoosterCrossAdManager : Rooster.Singleton<RoosterCrossAdManager>
{
	public string backScene;

	public override void Awake()
	{
		base.Awake();

		DontDestroyOnLoad(this.gameObject);
	}

	void Start()
	{
	}

	public void ShowGooglePlus()
	{
		
	}
}
