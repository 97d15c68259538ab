/*
 * Holds one controller event: its type and any number of payload values, which the constructor
 * takes through params and stores in both fields.
 */
using UnityEngine;


public class zeemoteevent
{

	public enum EventType
	{
		JoyEvent = 0,
		KeyDown = 1,
		KeyUp = 2,
		Voltage = 3,
		Attach = 4,
		Detach = 5,
		
		Dummy = 1048574			// Dummy value always last in this enumeration
	};

	public EventType _type = EventType.Dummy;
	public object[] _args;
	
	public zeemoteevent(EventType type,  params object[] args)
	{
		_type = type;
		_args = args;
	}
}
