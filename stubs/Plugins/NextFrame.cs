// Part of the plug-in stand-ins: runs their callbacks from an object's Update, a frame after the call, as the SDKs answer.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class NextFrame : MonoBehaviour
{
	private static NextFrame s_Runner;
	private readonly List<Action> m_Pending = new List<Action>();

	internal static void Run(Action action)
	{
		if (s_Runner == null)
		{
			GameObject go = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(go);
			s_Runner = go.AddComponent<NextFrame>();
		}
		s_Runner.m_Pending.Add(action);
	}

	void Update()
	{
		Action[] due = m_Pending.ToArray();
		m_Pending.Clear();
		foreach (Action action in due)
			action();
	}
}
