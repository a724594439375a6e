// Stand-in for Edy's Vehicle Physics CarSettings, CarVisuals and CarAntiRollBar (no Unity here): switched on/off only, CarControl does the driving.
using UnityEngine;

public class CarSettings : MonoBehaviour { }
public class CarVisuals : MonoBehaviour { }
public class CarAntiRollBar : MonoBehaviour { }
