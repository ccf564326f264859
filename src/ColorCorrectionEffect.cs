/*
 * Each time the camera renders, sets the ramp texture on the shared material and copies the camera
 * image to the destination through it.
 */
using UnityEngine;

[AddComponentMenu ("Image Effects/Color Adjustments/Color Correction (Ramp)")]
[ExecuteInEditMode]
public class ColorCorrectionEffect : ImageEffectBase {
	public Texture textureRamp;
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {		
		// The first read of material builds it from the base class shader.
		material.SetTexture ("_RampTex", textureRamp);
		Graphics.Blit (source, destination, material);
	}
}
