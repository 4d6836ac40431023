// Stands in for the Unity engine: UnityScript's Array (an ArrayList with length, so LitJson reads and writes it as a list).
namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
		public int length { get { return Count; } }
	}
}
