// Stand-in for Unity 4's UnityEngine.GUIUtility (engine stand-in; no Unity here): control ids, focus ids and GUI <-> screen points.
namespace UnityEngine
{
	public static class GUIUtility
	{
		internal static int s_NextId = 1;
		public static int hotControl, keyboardControl;

		/// <summary>
		/// Hint, focus type and rect are ignored and each call takes the next s_NextId; Unity uses
		/// the hint and focus type, the latter for keyboard focus.
		/// </summary>
		public static int GetControlID(FocusType focus) { return s_NextId++; }
		public static int GetControlID(int hint, FocusType focus) { return s_NextId++; }
		public static int GetControlID(FocusType focus, Rect position) { return s_NextId++; }
		public static int GetControlID(int hint, FocusType focus, Rect position) { return s_NextId++; }

		public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
		{
			Vector2 o = GUI.Offset;
			Vector3 p = GUI.matrix.MultiplyPoint(new Vector3(guiPoint.x + o.x, guiPoint.y + o.y, 0f));
			return new Vector2(p.x, p.y);
		}
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
		{
			Vector2 o = GUI.Offset;
			Vector3 p = GUI.matrix.inverse.MultiplyPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			return new Vector2(p.x - o.x, p.y - o.y);
		}
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { AroundPivot(Quaternion.Euler(0f, 0f, angle), Vector3.one, pivotPoint); }
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { AroundPivot(Quaternion.identity, new Vector3(scale.x, scale.y, 1f), pivotPoint); }
		static void AroundPivot(Quaternion q, Vector3 s, Vector2 pivot)
		{
			Vector2 sp = GUIToScreenPoint(pivot);
			Vector3 p = new Vector3(sp.x, sp.y, 0f);
			GUI.matrix = Matrix4x4.TRS(p, q, s) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
