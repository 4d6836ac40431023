/*
 * Lazily created singleton whose SayHello method writes one log line.
 */
using UnityEngine;

public class TestInstance{
	static private TestInstance instance;
	public static TestInstance Instance(){
		if(instance==null) instance= new TestInstance();
		return instance;
	}
	
	public virtual void SayHello(){
		Debug.Log("say hello ....");
	}
}
