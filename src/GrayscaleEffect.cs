/*
 * Each time the camera renders, passes a ramp texture and a float offset to the shader, then
 * copies the camera image to the destination through the material.
 */
using UnityEngine;

[AddComponentMenu ("Image Effects/Color Adjustments/Grayscale")]
[ExecuteInEditMode]
public class GrayscaleEffect : ImageEffectBase {

	public Texture textureRamp;
	public float rampOffset = 0.0f;
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {		
		material.SetTexture ("_RampTex", textureRamp);
		// rampOffset is sent on every frame, so changes in the inspector take effect on the next
		// render.
		material.SetFloat ("_RampOffset", rampOffset);
		Graphics.Blit (source, destination, material);
	}
}
