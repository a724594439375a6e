// Stand-in for Unity 4 (Pro) Standard Assets image effects (no Unity here): switched on/off only, nothing is rendered.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
public class SSAOEffectDepthCutoff : MonoBehaviour { }
public class AntialiasingAsPostEffect : MonoBehaviour { }
public class BloomAndLensFlares : MonoBehaviour { }
public class Tonemapping : MonoBehaviour { }
