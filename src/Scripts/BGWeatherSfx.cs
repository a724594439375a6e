/*
 * Fades the wind and rain sounds by where the camera stands on a weather map texture. Each frame
 * the camera's x/z position is mapped from fixed world bounds onto pixel coordinates. The alpha of
 * the 3×3 pixel block around that point is averaged into underground, which then scales both
 * AudioSource volumes together with VisSky's wind and rain intensity.
 */
using UnityEngine;

public class BGWeatherSfx : MonoBehaviour {

    public Texture2D weatherMap;

    private GameObject mainCamera;
    private AudioSource[] weatherSounds;
    private int WIND = 0;
    private int RAIN = 1;
    private VisSky visky;
    public float underground;

    void Awake () {
        mainCamera = GameObject.Find("MainCamera");
        visky = GameObject.Find("VisSky").GetComponent<VisSky>();
        weatherSounds = gameObject.GetComponents<AudioSource>();
    }

    void Update () {
        float minX = -2816.8f;
        float maxX = 2479.8f;
        float maxZ = 2648.3f;
        float minZ = -2648.3f;
        // Both extents come to 5296.6 world units.
        float size_x = -minX + maxX;
        float size_z = -minZ + maxZ;

        int width = weatherMap.width;//texture size
        int height = weatherMap.height;//texture size

        float pos_x = -minX + mainCamera.transform.position.x;
        // z is measured down from maxZ, so it is flipped here, and the pixel row is flipped back
        // below with 1023-p_z.
        float pos_z = size_z-(mainCamera.transform.position.z-minZ);
        int p_x = (int) ((pos_x / size_x) * width);
        int p_z = (int) ((pos_z / size_z) * height);
        // The clamps assume a 1024×1024 texture; for example, a camera x of -168.5 gives pos_x
        // 2648.3, half the extent, so p_x is 512 at width 1024.
        if (p_x >= 1024) {
            p_x = 1023;
        }
        if (p_x < 0) {
            p_x = 0;
        }
        if (p_z >= 1024) {
            p_z = 1023;
        }
        if (p_z < 0) {
            p_z = 0;
        }
        underground = weatherMap.GetPixel(p_x-1, 1023-p_z-1).a;
        underground += weatherMap.GetPixel(p_x, 1023-p_z-1).a;
        underground += weatherMap.GetPixel(p_x+1, 1023-p_z-1).a;

        underground += weatherMap.GetPixel(p_x-1, 1023-p_z).a;
        underground += weatherMap.GetPixel(p_x, 1023-p_z).a;
        underground += weatherMap.GetPixel(p_x+1, 1023-p_z).a;

        underground += weatherMap.GetPixel(p_x-1, 1023-p_z+1).a;
        underground += weatherMap.GetPixel(p_x, 1023-p_z+1).a;
        underground += weatherMap.GetPixel(p_x+1, 1023-p_z+1).a;

        // Averaging nine samples smooths the factor as the camera crosses pixel borders.
        underground = underground / 9.0f;

        // Index 0 and index 1 are the first and second AudioSource on this object, and wind is
        // played at half the scale of rain.
        weatherSounds[WIND].volume = GameGlobals.sfx_volume * visky.windIntensity * 0.5f * underground;
        weatherSounds[RAIN].volume = GameGlobals.sfx_volume * visky.rainIntensity * underground;
    }
}
