/*
 * Renders a heat-vision look for the attached camera. Before each render, OnPreRender draws the
 * scene through a hidden second camera with a replacement shader into a temporary texture.
 * OnRenderImage then optionally downsamples and blurs that texture through two ping-pong buffers
 * and composites it over the frame with the composite shader and a colour ramp. The temporary
 * texture is created in OnPreRender and released in OnRenderImage, so the two must run in that
 * order each frame.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof (Camera))]
[AddComponentMenu ("Image Effects/Heat Vision")]
public class HeatVisionImageEffect : MonoBehaviour
{
	public float coldBias;
	public float coldIntensity = 0.2f;
	public float hotBias = 0.1f;
	public float hotIntensity = 2.0f;
	public int downSampleFactor = 2;
	public int iterations = 5;
	public float blurSpread = 0.6f;
	public bool  blurEnabled= false;
	public Texture colorRamp;
	public Shader compositeShader;
	public Shader replacementShader;
	private Material m_material = null;
	private Material m_compositeMaterial = null;
	private RenderTexture m_renderTexture = null;
	private GameObject m_shaderCamera = null;

	// Blur material that renders each of the four samples with an alpha of 0.25, so that four samples give an alpha of 1
	static string blurMatString = "Shader \"BlurConeTap\" { SubShader { Pass { ZTest Always Cull Off ZWrite Off Fog { Mode Off } " +
		"\tSetTexture [__RenderTex] {constantColor (0,0,0,0.25) combine texture * constant alpha} " +
		"\tSetTexture [__RenderTex] {constantColor (0,0,0,0.25) combine texture * constant + previous} " +
		"\tSetTexture [__RenderTex] {constantColor (0,0,0,0.25) combine texture * constant + previous} " +
		"\tSetTexture [__RenderTex] {constantColor (0,0,0,0.25) combine texture * constant + previous} } } Fallback off }";

	/// <summary>
	/// Builds the blur material from the inline shader source on first use. The hide flags keep it
	/// out of the scene and saved assets, so OnDisable has to destroy both it and its shader by
	/// hand.
	/// </summary>
	private Material GetMaterial ()
	{
		if (m_material == null) {
			m_material = new Material (blurMatString);
			m_material.hideFlags = HideFlags.HideAndDontSave;
			m_material.shader.hideFlags = HideFlags.HideAndDontSave;
		}
		return m_material;
	}

	private Material GetCompositeMaterial ()
	{
		if (m_compositeMaterial == null) {
			m_compositeMaterial = new Material (compositeShader);
			m_compositeMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
		return m_compositeMaterial;
	}

	/// <summary>
	/// Destroys everything this component created itself, because the hide flags stop the engine
	/// from cleaning it up. The hidden camera and the materials are rebuilt lazily the next time
	/// they are needed.
	/// </summary>
	void OnDisable ()
	{
		if (m_material) {
			DestroyImmediate (m_material.shader);
			DestroyImmediate (m_material);
		}

		DestroyImmediate(m_compositeMaterial);

		DestroyImmediate(m_shaderCamera);

		if (m_renderTexture != null) {
			RenderTexture.ReleaseTemporary (m_renderTexture);
			m_renderTexture = null;
		}
	}

	/// <summary>
	/// Disables the effect when the platform has no image effect support or cannot run the
	/// generated blur shader.
	/// </summary>
	void Start ()
	{
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}

		if (!GetMaterial ().shader.isSupported) {
			enabled = false;
			return;
		}
	}

	void OnPreRender()
	{
		// Skip the pre-render pass if this effect is disabled or its object is inactive
		if (!enabled || !gameObject.active) {
			return;
		}

		// Releases any texture left from a frame in which OnRenderImage did not run, so
		// temporaries do not pile up.
		if (m_renderTexture != null) {
			RenderTexture.ReleaseTemporary (m_renderTexture);
			m_renderTexture = null;
		}
		
		m_renderTexture = RenderTexture.GetTemporary ((int)camera.pixelWidth, (int)camera.pixelHeight, 16);

		// Lazily create a camera that renders with the replacement shader.
		if (!m_shaderCamera) {
			m_shaderCamera = new GameObject( "ShaderCamera", typeof( Camera ) );
			m_shaderCamera.camera.enabled = false;
			m_shaderCamera.hideFlags = HideFlags.HideAndDontSave;
		}

		Camera cam = m_shaderCamera.camera;
		cam.CopyFrom( camera );
		// Clears to transparent black, so pixels the replacement shader does not draw stay at zero
		// in the texture used as _AlphaTex.
		cam.backgroundColor = new Color(0f, 0f, 0f, 0f);
		cam.clearFlags = CameraClearFlags.SolidColor;
		cam.targetTexture = m_renderTexture;
		cam.RenderWithShader (replacementShader, "RenderType");
	}


	/// <summary>
	/// One blur pass that takes four taps spaced off texels apart. The spacing grows with the
	/// iteration; with blurSpread 0.6, iteration 2 gives 0.5 + 1.2 = 1.7 texels, divided by the
	/// source size to get UV units.
	/// </summary>
	void FourTapCone (RenderTexture source, RenderTexture dest, int iteration)
	{			
		RenderTexture.active = dest;
		source.SetGlobalShaderProperty ("__RenderTex");
		
		float off = 0.5f + iteration *  blurSpread;
	
		GL.PushMatrix ();
		GL.LoadOrtho ();
	
		Material mat = GetMaterial ();
	
		for (int i = 0; i < mat.passCount; ++i) {
			mat.SetPass(i);
			Render4TapQuad (dest, off/(float)source.width, off/(float)source.height);
		}
	
		GL.PopMatrix ();
	}

	/// <summary>
	/// Uses the same four-tap material with a one-texel offset, so each destination pixel averages
	/// four source samples around it.
	/// </summary>
	void DownSample4x (RenderTexture source, RenderTexture dest)
	{
		RenderTexture.active = dest;
		source.SetGlobalShaderProperty ("__RenderTex");

		float off = 1.0f / (float)source.width;
		float offh = 1.0f / (float)source.height;

		GL.PushMatrix ();
		GL.LoadOrtho ();

		Material mat = GetMaterial ();

		for (int i = 0; i < mat.passCount; ++i) 
		{
			mat.SetPass (i);
			Render4TapQuad (dest, off, offh);
		}
		
		GL.PopMatrix ();
	}

	void OnRenderImage (RenderTexture src, RenderTexture dst)
	{		
		if (blurEnabled)
		{
			// The buffers are smaller than the source by downSampleFactor, so 1280x720 with factor
			// 2 gives 640x360.
			RenderTexture buffer = RenderTexture.GetTemporary(src.width / downSampleFactor, src.height / downSampleFactor, 0);
			RenderTexture buffer2 = RenderTexture.GetTemporary(src.width / downSampleFactor, src.height / downSampleFactor, 0);
			DownSample4x (m_renderTexture, buffer);

			// Every iteration swaps source and destination. After the loop, oddEven is true when
			// the last write went to buffer: with 0 iterations that is the downsample, and with 5
			// iterations the result is in buffer2.
			bool oddEven = true;
			for (int i = 0; i < iterations; i++)
			{
				if (oddEven)
					FourTapCone (buffer, buffer2, i );
				else
					FourTapCone (buffer2, buffer, i );
				oddEven = !oddEven;
			}

			Material comp = GetCompositeMaterial ();
			comp.SetFloat("_ColdBias", coldBias);
			comp.SetFloat("_ColdIntensity", coldIntensity);
			comp.SetFloat("_HotBias", hotBias);
			comp.SetFloat("_HotIntensity", hotIntensity);
			comp.SetTexture("_AlphaTex", oddEven ? buffer : buffer2);
			comp.SetTexture("_ColorRamp", colorRamp);

			Graphics.Blit (src, dst, comp);
			RenderTexture.ReleaseTemporary(buffer);
			RenderTexture.ReleaseTemporary(buffer2);
		}
		else
		{
			Material comp = GetCompositeMaterial();
			comp.SetFloat("_ColdBias", coldBias);
			comp.SetFloat("_ColdIntensity", coldIntensity);
			comp.SetFloat("_HotBias", hotBias);
			comp.SetFloat("_HotIntensity", hotIntensity);
			comp.SetTexture("_AlphaTex", m_renderTexture);
			comp.SetTexture("_ColorRamp", colorRamp);
			Graphics.Blit(src, dst, comp); 
		}

		// The replacement render is only valid for this frame and is replaced in the next
		// OnPreRender.
		if (m_renderTexture != null) {
			RenderTexture.ReleaseTemporary(m_renderTexture);
			m_renderTexture = null;
		}
	}

	/// <summary>
	/// Draws a full-screen quad in the 0..1 ortho space. Texture coordinates are shifted by 0.75 of
	/// the destination's texel offset, and each corner gets four tap coordinates.
	/// </summary>
	static void Render4TapQuad (RenderTexture dest, float offsetX, float offsetY)
	{
		GL.Begin (GL.QUADS);

		Vector2 v = Vector2.zero;
		if (dest != null) {
			v = dest.GetTexelOffset() * 0.75f;
		}

		Set4TexCoords(v.x, v.y, offsetX, offsetY);
		GL.Vertex3 (0.0f, 0.0f, 0.1f);
		Set4TexCoords(1.0f + v.x, v.y, offsetX, offsetY);
		GL.Vertex3 (1.0f, 0.0f, 0.1f);
		Set4TexCoords(1.0f + v.x, 1.0f + v.y, offsetX, offsetY);
		GL.Vertex3 (1.0f, 1.0f, 0.1f);
		Set4TexCoords(v.x, 1.0f + v.y, offsetX, offsetY);
		GL.Vertex3 (0.0f, 1.0f, 0.1f);

		GL.End ();
	}

	/// <summary>
	/// Places the four taps at the corners of a box of ±offset around (x, y), one tap per texture
	/// unit 0 to 3, matching the four SetTexture stages of the blur shader.
	/// </summary>
	static void Set4TexCoords (float x, float y, float offsetX, float offsetY)
	{
		GL.MultiTexCoord2(0, x - offsetX, y - offsetY);
		GL.MultiTexCoord2(1, x + offsetX, y - offsetY);
		GL.MultiTexCoord2(2, x + offsetX, y + offsetY);
		GL.MultiTexCoord2(3, x - offsetX, y + offsetY);
	}
}
