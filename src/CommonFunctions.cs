/*
 * Static helpers for finding tagged objects, picking the nearest one, turning editor mouse events
 * into touch phase numbers, mapping world points to top-left screen coordinates and normalising
 * angles.
 */
using System.Collections;
using UnityEngine;

public class CommonFunctions
{
        static	public ArrayList GetGameObjectALByTag(string tag) {
			return new ArrayList(GameObject.FindGameObjectsWithTag(tag));
		}
		
		static public GameObject GetGameObjectByTag(string tag) {
			return GameObject.FindWithTag(tag);
		}

		static public Component GetComponentByTag(string tag, string componentName) {
			var go = GameObject.FindWithTag(tag);
			// Returns null instead of throwing when no object carries the tag.
			return (go==null? null:go.GetComponent(componentName));
		}
		static public bool GUITextureHitTest(GUITexture texture, Vector3 position) {
			return (texture.HitTest(position) ? true:false);
		}
		
		/// <summary>
		/// Returns null for an empty list. When distances are equal, the earlier entry wins because
		/// the comparison is strict.
		/// </summary>
		static public GameObject FindClosestGameObject(Vector3 pos, ArrayList obj)
		{
		    GameObject tMin = null;
		    float minDist = Mathf.Infinity;
		    foreach (GameObject go in obj)
		    {
		        var dist = Vector3.Distance(go.transform.position, pos);
		        if (dist < minDist)
		        {
		            tMin = go;
		            minDist = dist;
		        }
		    }
		    return tMin;
		}

		/// <summary>
		/// The numbers match Unity's TouchPhase values: Began 0, Moved 1, Ended 3. Any other event
		/// type also yields 0.
		/// </summary>
		static public int WindowsPhaseToTouchPhase(EventType windowsPhase) {
			var rets = 0;
			if(windowsPhase == EventType.MouseDown) {
				rets = 0;
			}
			else if(windowsPhase == EventType.MouseDrag) {
				rets = 1;
			}
			else if(windowsPhase == EventType.MouseUp) {
				rets = 3;
			}
			return rets;
		}



		/// <summary>
		/// Y is flipped so the origin is at the top left. With no main camera the result stays (0,
		/// 0).
		/// </summary>
		static public Vector2 WorldToScreenPosition( Vector3 worldPosition )
     	{
			Vector2 lscreenPosition = default(Vector2);
			if ( Camera.main )
			{
				var screenPosition = Camera.main.WorldToScreenPoint( worldPosition );
				lscreenPosition.x = screenPosition.x;
				lscreenPosition.y = Screen.height - screenPosition.y;
				

			}
			return lscreenPosition;
     	}

	/// <summary>
	/// Maps 0–360 degrees into -180–180, so 270 becomes -90 and 180 stays 180.
	/// </summary>
	static public float GetConvertedAngle(float angle) {
		return (angle <= 180)?angle:(angle-360);
	}

}
