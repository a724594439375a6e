/*
 * Makes the middle tires follow the back tires each frame, copying rotation and height so they
 * spin and bounce together while each keeps its own horizontal spot.
 */
using UnityEngine;

public class ExtraWheels : MonoBehaviour 
{
	Transform[] m_tires = null;
	Transform[] m_tiresRef = null;

	public bool combinedWheels = true;

	void Awake()
	{
		// This is read in Awake, so combinedWheels must be set beforehand; index i pairs a middle
		// tire with the back tire on the same side.
		if(combinedWheels)
		{
			m_tires = new Transform[1];
			m_tires[0] = transform.Find("wheel_middle/tire_middle");
			
			m_tiresRef = new Transform[1];
			m_tiresRef[0] = transform.Find("wheel_back/tire_back");
		}
		else
		{
			m_tires = new Transform[2];
			m_tires[0] = transform.Find("wheel_middle_left/tire_middle_left");
			m_tires[1] = transform.Find("wheel_middle_right/tire_middle_right");
	
			m_tiresRef = new Transform[2];
			m_tiresRef[0] = transform.Find("wheel_back_left/tire_back_left");
			m_tiresRef[1] = transform.Find("wheel_back_right/tire_back_right");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < m_tires.Length; i++)
		{
			m_tires[i].rotation = m_tiresRef[i].rotation;
			m_tires[i].position = new Vector3(m_tires[i].position.x, m_tiresRef[i].position.y, m_tires[i].position.z);
		}
	}
}
