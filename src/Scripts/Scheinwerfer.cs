/*
 * Switches a spotlight on only at night and only while the main camera is within a range set by
 * the object detail level. It gives the light hard shadows only when shadow quality is high and
 * the camera is very close.
 */
using UnityEngine;

public class Scheinwerfer : MonoBehaviour
{
	private VisSky visky_system;
	private Light spot;
	private GameObject mainCamera;
	private float distance;

	private void Awake()
	{
		spot = gameObject.GetComponent<Light>();
		if(GameGlobals.shadowQuality == GameGlobals.shadowQualityLow || GameGlobals.shadowQuality == GameGlobals.shadowQualityMed)
		{
			spot.shadows = LightShadows.None;
		}
		else
		{
			spot.shadows = LightShadows.Hard;
		}
	}

	private void Start()
	{
		mainCamera = GameGlobals.mainCamera;
		visky_system = GameGlobals.visky;
		spot.light.enabled = false;
		distance = 400;
		if(GameGlobals.object_detail == GameGlobals.objectDetailMed)
		{
			distance = 300;
		}
		else if(GameGlobals.object_detail == GameGlobals.objectDetailLow)
		{
			distance = 150;
		}
		// Squared once here so Update can compare against sqrMagnitude without a square root; for
		// example, 400 becomes 160000.
		distance *= distance;
	}

	private void Update()
	{
		// Nur wenn es Nacht ist
		if(visky_system.time_hour < 8 || visky_system.time_hour >= 21)
		{
			float mag = (mainCamera.transform.position - transform.position).sqrMagnitude;
			if(mag < distance)
			{
				spot.light.enabled = true;
				// 40 is a squared distance, so shadows appear only within about 6.3 units of the
				// camera.
				if(mag < 40 && GameGlobals.shadowQuality == GameGlobals.shadowQualityHigh)
				{
					spot.shadows = LightShadows.Hard;
				}
				else
				{
					spot.shadows = LightShadows.None;
				}
			}
			else
			{
				spot.light.enabled = false;
			}
		}
		else
		{
			spot.light.enabled = false;
		}
	}
}
