using System;
using System.Collections;
using UnityEngine;

// Calls an action after some seconds of scaled time. A hidden runner kept across scene loads
// holds the waits, so a pending call survives a scene load.
public class Run
{
	private static Runner runner;

	public static void After(float seconds, Action action)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("Run");
			GameObject.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		runner.StartCoroutine(Wait(seconds, action));
	}

	public static void After<T>(float seconds, T value, Action<T> action)
	{
		After(seconds, () => action(value));
	}

	private static IEnumerator Wait(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	private class Runner : MonoBehaviour
	{
	}
}

namespace Rooster
{
	public class Run : global::Run
	{
	}
}
