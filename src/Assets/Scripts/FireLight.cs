/*
 * Flickers the attached Light by drifting its intensity toward random targets, scaling intensity
 * and range by firePower every frame.
 */
using UnityEngine;

public class FireLight : MonoBehaviour {
  
  private Light lightsource;
  public float min_intensity = 0.2f;
  public float max_intensity = 0.8f;
  public float speed = 0.8f;
  public float fireRange = 1.0f;
  
  private float current_intensity;
  private float dest_intensity;
  
  public bool cast_shadows;
  public float firePower;
  
  void  Awake (){
    lightsource = gameObject.light;
  }
  
  void Start(){
    // Both values fall in [min_intensity, max_intensity]. With the defaults and Random.value 0.5,
    // this gives 0.2 + 0.5 × 0.6 = 0.5.
    current_intensity = Random.value * (max_intensity - min_intensity) + min_intensity;
    dest_intensity = Random.value * (max_intensity - min_intensity) + min_intensity;
    
    if(!cast_shadows){
        lightsource.light.shadows = LightShadows.None;
    } else {
        lightsource.light.shadows = LightShadows.Hard;
    }
    
    // The first Update overwrites both values from firePower.
    lightsource.light.intensity = 0;
    lightsource.light.range = 0;
    lightsource.shadowStrength = 0.7f;
  }
  
  void  Update (){
    // Intensity moves speed units per second toward the target. On reaching or passing the target,
    // a new one is drawn, which may reverse the direction of travel.
    if(current_intensity < dest_intensity){
      current_intensity += Time.deltaTime * speed;
      if(current_intensity >= dest_intensity){
        dest_intensity = Random.value * (max_intensity - min_intensity) + min_intensity;
      }
    }else{
      current_intensity -= Time.deltaTime * speed;
      if(current_intensity <= dest_intensity){
        dest_intensity = Random.value * (max_intensity - min_intensity) + min_intensity;
      }
    }
    lightsource.light.intensity = current_intensity * firePower;
    lightsource.light.range = fireRange * firePower;
  }

}
