using UnityEngine;

public class TestInstnace{
	static private TestInstnace instance;
	/// <summary>
	/// Lazy singleton with no locking; first call creates the one shared instance.
	/// </summary>
	public static TestInstnace Instance(){
		if(instance==null) instance= new TestInstnace();
		return instance;
	}
	
	public virtual void SayHello(){
		Debug.Log("say hello ....");
	}
}
