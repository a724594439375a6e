/*
 * Each frame the camera renders the clouds with a fixed grey translucent tint, copies a 16 by 16
 * pixel block of the result into cloud_texture2d, then restores the VisSky cloud colour.
 */
using UnityEngine;

public class CloudCam : MonoBehaviour
{
    public Texture cloud_render_texture;
    public Texture2D cloud_texture2d;
    public Material cloudMaterial;
    private VisSky visky;

    // Use this for initialization
    void Awake()
    {
        visky = GameObject.Find("VisSky").GetComponent<VisSky>();
    }

    void OnPreRender()
    {
        cloudMaterial.SetColor("_TintColor",new Color(0.83f,0.83f,0.83f,0.25f));
    }

    void OnPostRender()
    {
        cloud_texture2d.ReadPixels(new Rect(0, 0, 16, 16), 0, 0, false);
        cloud_texture2d.Apply();
        
        cloudMaterial.SetColor("_TintColor", visky.cloudColor);
    }    
}
