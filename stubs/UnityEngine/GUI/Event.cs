// Stand-in for Unity 4's GUI events (UnityEngine.Event, EventType) (engine stand-in; no Unity here): the loop runs OnGUI once per frame as a Repaint event.
namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
		DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12, ValidateCommand = 13, ExecuteCommand = 14, DragExited = 15, ContextClick = 16 }

	public sealed class Event
	{
		static Event s_Current = new Event();
		public static Event current { get { return s_Current; } set { s_Current = value ?? new Event(); } }

		public EventType type = EventType.Repaint;
		public EventType rawType { get { return type; } }
		public KeyCode keyCode;
		public char character;
		public Vector2 mousePosition, delta;
		public int button, clickCount;
		public bool shift, control, alt, command, capsLock, numeric, functionKey;
		public string commandName = "";
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }

		public Event() {}
		public Event(Event other) { if (other != null) { type = other.type; keyCode = other.keyCode; character = other.character; mousePosition = other.mousePosition; delta = other.delta; button = other.button; clickCount = other.clickCount; shift = other.shift; control = other.control; alt = other.alt; command = other.command; commandName = other.commandName; } }

		public EventType GetTypeForControl(int controlID) { return type; }
		public void Use() { type = EventType.Used; }
		/// <summary>
		/// The key string is ignored here, unlike Unity, which parses it into keyCode and modifier
		/// flags.
		/// </summary>
		public static Event KeyboardEvent(string key) { return new Event { type = EventType.KeyDown }; }
		public override string ToString() { return "Event:" + type; }

		// A fresh Repaint event with the current mouse position in GUI coordinates (y down).
		internal static void NewRepaint()
		{
			Vector3 m = Input.mousePosition;
			s_Current = new Event { mousePosition = new Vector2(m.x, Screen.height - m.y) };
		}
	}
}
