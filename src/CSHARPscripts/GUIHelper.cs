using UnityEngine;

// Die Menues (MainMenu, PauseDialog) zeichnen auf einen virtuellen 1600x900-Bildschirm.
// GUIHelper bildet ihn auf das echte Fenster ab (16:9, mittig, ggf. mit Balken) und blendet die Dialoge ein/aus.
public static class GUIHelper
{
	public const float VIRTUAL_WIDTH = 1600.0f;
	public const float VIRTUAL_HEIGHT = 900.0f;

	// GUI.matrix = virtueller Bildschirm -> Fenster, danach 'local' (null = nur der virtuelle Bildschirm).
	public static void SetMatrix(Matrix4x4? local)
	{
		float scale = Mathf.Min(Screen.width / VIRTUAL_WIDTH, Screen.height / VIRTUAL_HEIGHT);
		Vector3 offset = new Vector3((Screen.width - VIRTUAL_WIDTH * scale) * 0.5f, (Screen.height - VIRTUAL_HEIGHT * scale) * 0.5f, 0.0f);
		Matrix4x4 matrix = Matrix4x4.TRS(offset, Quaternion.identity, new Vector3(scale, scale, 1.0f));
		if (local.HasValue)
		{
			matrix = matrix * local.Value;
		}
		GUI.matrix = matrix;
	}

	// enabled = Bedienelemente reagieren (waehrend einer Blende aus), alpha = Deckkraft der folgenden GUI-Elemente.
	public static void SetAlpha(bool enabled, float alpha)
	{
		GUI.enabled = enabled;
		Color color = GUI.color;
		color.a = Mathf.Clamp01(alpha);
		GUI.color = color;
	}
}
