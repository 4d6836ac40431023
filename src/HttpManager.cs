/*
 * Persistent scene object that posts a form to a fixed server and passes the returned current time
 * to a callback. Awake keeps only the first instance across scene loads, and GetInstance throws
 * until one has awoken.
 */
using UnityEngine;
using System.Collections;
using System;
public class HttpManager : MonoBehaviour {

    private static HttpManager _instance;
    private Action<int> _timeCallback;
    private Type _responseHandler;

	// Use this for initialization
	private HttpManager () {
	}

    void Awake() {
        if ( _instance )
        {
            DestroyImmediate( gameObject );
        }
        else
        {
            DontDestroyOnLoad( gameObject );
            _instance = this;
        }
    }

    public static HttpManager GetInstance() {
        if ( _instance == null ) {
            throw new Exception("HttpManager is not initialized !");
        }
        return _instance;
    }

    public void GetServerTime(Action<int> callback) {
        // Only one callback is held, so a call made before an earlier request finishes sends both
        // results to the newer callback.
        _timeCallback = callback;
        StartCoroutine ( _DoRequest () );
    }

    IEnumerator _DoRequest() {
        WWWForm form = new WWWForm ();
        
        form.AddField("game", "com.sample.racingcar");
        string pageURL = "http://op.server.example/commonserver/service/p.php";

        WWW www = new WWW( pageURL, form );
        yield return www;
        if ( !String.IsNullOrEmpty(www.error) ) {
            Debug.LogWarning ( www.error );
            // On a network error the callback receives 0 instead of a time.
            _timeCallback.Invoke(0);
            yield break;
        }
        
        Debug.Log ( "[Response] " + www.text );
        JsonData jsonData = JsonMapper.ToObject( www.text );
        // The JSON must hold an int field currenttime, or this line throws and the callback is
        // never called.
        int time = (int)jsonData["currenttime"];
        _timeCallback.Invoke(time);
    }
}
