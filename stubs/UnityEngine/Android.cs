// Stands in for the Android device side (com.game.lib.UnityBridge, com.unity3d.player.UnityPlayer), also the ad and
// billing service: every call is recorded in AndroidJavaClass.Calls and the log; getters answer AndroidJavaClass.Answers.
// Nothing here ever calls back, so buyItem never reports a purchase.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string mClassName;
		public AndroidJavaObject(string className) { mClassName = className; }

		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Answer<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return Answer<T>(methodName); }
		public T GetStatic<T>(string fieldName) { Record(fieldName, new object[0]); return Answer<T>(fieldName); }

		void Record(string member, object[] args)
		{
			string call = mClassName + "." + member + "(" + string.Join(",", System.Array.ConvertAll(args, a => System.Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
			AndroidJavaClass.Calls.Add(call);
			Debug.Log("[Android] " + call);
		}

		// The answer set for this method or field, else the type's default ("" for string).
		static T Answer<T>(string member)
		{
			object answer;
			if (AndroidJavaClass.Answers.TryGetValue(member, out answer))
				return answer is T ? (T)answer : (T)System.Convert.ChangeType(answer, typeof(T), CultureInfo.InvariantCulture);
			return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static public List<string> Calls = new List<string>();
		static public Dictionary<string, object> Answers = new Dictionary<string, object>();
		public AndroidJavaClass(string className) : base(className) { }
		static public void Reset() { Calls.Clear(); Answers.Clear(); }
	}
}
