using System;
using UnityEngine;

[AddComponentMenu("Image Effects/Simple Bloom (with HDR support but without flares)")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class SimpleBloomImageEffect : MonoBehaviour
{
    //This script applies a bloom effect to the screen.
    //The alpha channel can be used as a mask, which allows
    //certain parts of the screen to glow.

    //Shaders used for this effect.
    public Shader shaderScreenBlend;
    public Shader shaderBrightnessFilter;
    public Shader shaderSeparableBlur;

    public enum BlendMode
    {
        Screen = 0, // effectively never burns into the image
        Add = 1,  // can burn into white.
    }

    public BlendMode blendMode = BlendMode.Add;

    public float intensity = 3.0f;
    public float threshold = 0.5f;

    public float alphaMask = 0.5f;

    public int blurIterations = 3;
    public float blurSpread = 4.0f;

    Material m_matScreenBlend;
    Material m_matBrightnessFilter;
    Material m_matSeparableBlur;
    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // The HDR path runs only when the source is half-float and the camera has HDR on;
        // otherwise the LDR path runs.
        bool useHDR = (src.format == RenderTextureFormat.ARGBHalf) && camera.hdr;

        if (!CheckSupport(useHDR))
        {
            //If unsupported then return simple blit
            Graphics.Blit(src, dst);
            // Disabling stops this from running on later frames; re-enabling the component runs
            // the checks again.
            enabled = false;

            return;
        }

        //Abort if there are not shaders or if there is an error when creatingo materials.
        if (!CreateShadersAndMaterials())
        {
            //If unsupported then return simple blit
            Graphics.Blit(src, dst);
            enabled = false;

            return;
        }


        RenderTextureFormat rtFormat = useHDR ? RenderTextureFormat.ARGBHalf : RenderTextureFormat.Default;

        //Half size RenderTexture used for downsampling.
        RenderTexture tmpFull = RenderTexture.GetTemporary(src.width / 2, src.height / 2, 0, rtFormat);

        // These are quarter-size buffers. tmp2 holds the downsampled image first and the blurred
        // result last.
        RenderTexture tmp2 = RenderTexture.GetTemporary(src.width / 4, src.height / 4, 0, rtFormat);
        RenderTexture tmp3 = RenderTexture.GetTemporary(src.width / 4, src.height / 4, 0, rtFormat);

        RenderTexture tmp4 = RenderTexture.GetTemporary(src.width / 4, src.height / 4, 0, rtFormat);

        //First downsample the source image, just to lose detail but keep glow areas.
        Graphics.Blit(src, tmpFull, m_matScreenBlend, 2);
        Graphics.Blit(tmpFull, tmp2, m_matScreenBlend, 2);

        //Release half size buffer.
        RenderTexture.ReleaseTemporary(tmpFull);

        if (useHDR)
        {
            m_matBrightnessFilter.SetVector("_Threshhold", new Vector4(threshold, 1.0f, 0.0f, 0.0f));
        }
        else
        {
            // In LDR, the second component rescales what lies above the threshold back to 0..1.
            // For example, a threshold of 0.5 gives a scale of 2.
            m_matBrightnessFilter.SetVector("_Threshhold", new Vector4(threshold, 1.0f / (1.0f - threshold), 0.0f, 0.0f));
        }

        m_matBrightnessFilter.SetFloat("_UseSrcAlphaAsMask", alphaMask);

        //Apply Brightness filter.
        Graphics.Blit(tmp2, tmp3, m_matBrightnessFilter);

        //Apply a couple more iterations of blur.

        //NOTE: Might look wrong if blur radius is too big. Use bluring more than once with smaller radius instead.

        if (blurIterations < 1)
            blurIterations = 1;

        // This is the aspect ratio; for example, 1920x1080 gives about 1.78. The horizontal offset
        // is divided by it so the blur spans the same screen distance on both axes.
        float widthMod = 1.0f * src.width / (1.0f * src.height);
        float modifier = 0.001953125f;

        for (int i = 0; i < blurIterations; i++)
        {
            //First pass - vertical blur
            float blurringMod = (1.0f + i * 0.5f) * blurSpread;

            //The 0.001953125f coeficient is just a magic number that yields good results
            m_matSeparableBlur.SetVector("_Offsets", new Vector4(0.0f, blurringMod * modifier, 0.0f, 0.0f));


            // The first iteration blurs the brightness-filtered tmp3. Later ones re-blur tmp2
            // through tmp4. With blurSpread 4, the offsets grow as 4, 6, 8.
            Graphics.Blit((i == 0) ? tmp3 : tmp2, tmp4, m_matSeparableBlur);

            //Second pass - horizontal blur
            m_matSeparableBlur.SetVector("_Offsets", new Vector4(blurringMod / widthMod * modifier, 0.0f, 0.0f, 0.0f));


            Graphics.Blit(tmp4, tmp2, m_matSeparableBlur);
        }


        // Pass #3
        // Final pass. additive or screen blend according to the blend mode.

        m_matScreenBlend.SetFloat("_Intensity", intensity);
        m_matScreenBlend.SetTexture("_ColorBuffer", src);

        // HDR always uses additive blending, since the screen blend formula assumes values within
        // 0..1.
        BlendMode finalBlendMode = blendMode;
        if (useHDR)
            finalBlendMode = BlendMode.Add;

        // The enum value doubles as the shader pass index: 0 is screen and 1 is add. Pass 2 does
        // the downsampling.
        Graphics.Blit(tmp2, dst, m_matScreenBlend, (int)finalBlendMode);

        // Release the temporary buffers.
        RenderTexture.ReleaseTemporary(tmp2);
        RenderTexture.ReleaseTemporary(tmp3);
        RenderTexture.ReleaseTemporary(tmp4);

    }

    //This function checks whether the platform supports the effect.
    bool CheckSupport(bool useHDR)
    {
        // Every check runs, so each missing feature is logged, not only the first one.
        bool isSupported = true;
        if (!SystemInfo.supportsImageEffects)
        {
            //Platform Doesn't support effects. Abort.
            Debug.Log("Simple Bloom has been disabled because image effects are not supported on the current platform.");
            isSupported = false;
        }
        if (!SystemInfo.supportsRenderTextures)
        {
            //Doesn't support renderTextures. Abort.
            Debug.Log("Simple Bloom has been disabled because render textures are not supported on the current platform.");
            isSupported = false;
        }

        if (useHDR && !SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf))
        {
            Debug.Log("Simple Bloom has been disabled because the camera is set to HDR but the graphics card does not support HDR texture formats.");
            isSupported = false;
        }

        return isSupported;
    }



    bool CreateShadersAndMaterials()
    {
        m_matScreenBlend = CheckShaderAndCreateMaterial(shaderScreenBlend, m_matScreenBlend);
        if (m_matScreenBlend == null)
        {
            return false;
        }

        m_matBrightnessFilter = CheckShaderAndCreateMaterial(shaderBrightnessFilter, m_matBrightnessFilter);
        if (m_matBrightnessFilter == null)
        {
            return false;
        }

        m_matSeparableBlur = CheckShaderAndCreateMaterial(shaderSeparableBlur, m_matSeparableBlur);
        if (m_matSeparableBlur == null)
        {
            return false;
        }

        return true;
    }

    Material CheckShaderAndCreateMaterial(Shader shader, Material mat)
    {
        if (shader == null)
        {
            Debug.Log("Simple Bloom is msissing a shader!");
            return null;
        }

        // An existing material built from the same shader is reused, so a new one isn't created
        // every frame.
        if (shader.isSupported && mat && mat.shader == shader)
            return mat;

        if (!shader.isSupported)
        {
            Debug.LogError("Simple Bloom has been disabled because the shader " + shader.ToString() + " is not supported on this platform!");
            return null;
        }
        else
        {
            mat = new Material(shader);
            // The material is built at runtime, so it is kept out of the saved scene.
            mat.hideFlags = HideFlags.DontSave;

            return mat;
        }
    }
}
