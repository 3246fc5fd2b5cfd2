// Stand-in for the Oculus VR SDK, a device stand-in: no headset is here. Each eye has a fixed render resolution of 960 x 1080 pixels, and the HMD caps are a plain number.
using UnityEngine;

public enum OVREye { Left }

public class OVRCameraRig : MonoBehaviour { }

public class OVRHmd
{
	uint caps;
	public uint GetEnabledCaps() { return caps; }
	public void SetEnabledCaps(uint enabledCaps) { caps = enabledCaps; }
}

public struct OVREyeRenderDesc
{
	public Vector2 resolution;
}

public class OVRDisplay
{
	public OVREyeRenderDesc GetEyeRenderDesc(OVREye eye)
	{
		OVREyeRenderDesc desc = new OVREyeRenderDesc();
		desc.resolution = new Vector2(960, 1080);
		return desc;
	}
}

public class OVRManager : MonoBehaviour
{
	public static OVRHmd capiHmd = new OVRHmd();
	public static OVRDisplay display = new OVRDisplay();
	public float nativeTextureScale = 1;
}
