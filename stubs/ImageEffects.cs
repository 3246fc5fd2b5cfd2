// Stand-in for Unity's image effects (SSAOEffect, FastBloom, Tonemapping): camera components that can be turned on and off; nothing is rendered.
using UnityEngine;

public class SSAOEffect : MonoBehaviour { }

public class FastBloom : MonoBehaviour { }

public class Tonemapping : MonoBehaviour { }
