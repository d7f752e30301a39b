// Stand-in for the Unity engine's Android bridge (not rebuilt): UnityPlayer's currentActivity
// records each Call in Player.ActivityCalls and logs it. It never answers by itself: its answers
// are the host part's Player.UnitySendMessage. Billing never reports a purchase.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args)
		{
			Player.ActivityCalls.Add((methodName, args));
			Debug.Log("Activity: " + methodName + "(" + string.Join(", ", args) + ")");
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}
}
