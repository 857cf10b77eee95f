// Stand-in for Unity's Android bridge and, behind it, for the phone's channel SDK (ads, billing,
// order restore, exit dialog, more games, privacy page): not the SDK. The activity records and prints
// each call; billing answers unpaid, and nothing here ever calls buySuccess.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { Host(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Host(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Host(methodName, args); }

		protected virtual object Host(string methodName, object[] args)
		{
			throw new InvalidOperationException("no Java object behind " + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			object field = className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? ChannelActivity.current : null;
			return (T)field;
		}
	}

	public class ChannelActivity : AndroidJavaObject
	{
		public static ChannelActivity current = new ChannelActivity();
		public readonly List<string> calls = new List<string>();
		// What getStatus, getReward and getJiFei answer.
		public int status;
		public bool reward = true;
		public bool jiFei;

		protected override object Host(string methodName, object[] args)
		{
			var call = methodName + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Console.WriteLine("host: " + call);
			switch (methodName) {
			case "getStatus": return status;
			case "getReward": return reward;
			case "getJiFei": return jiFei;
			case "pay": Console.WriteLine("host: not paid"); break;
			case "openVideo":
				// The video plays to its end; then the host sends its reward callback, as on the phone.
				var node = GameObject.Find("RewardNode");
				if (node) node.SendMessage("RewardSuccess");
				break;
			}
			return null;
		}
	}
}
