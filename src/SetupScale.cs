/*
 * Adjusts the local scale of this object's GUITexture once in Awake, for when the screen's aspect
 * ratio differs from the one set in aspectRatioTypeInEditorMode. scaleTheTextureWithScreen maps
 * both ratios to iPhone (1.5) or iPad (1.3333334). It scales only when both are recognised, they
 * differ, and the screen is narrower than the editor ratio. ScaleToFit changes the y scale and
 * ScaleToFill the x scale.
 */
using UnityEngine;

[RequireComponent(typeof( GUITexture))]

[System.Serializable]
public class SetupScale : MonoBehaviour
{	
	public AspectRatioExtended aspectRatioTypeInEditorMode = AspectRatioExtended.NAN;
	private AspectRatioExtended aspectRatioTypeInCurrentDevice = AspectRatioExtended.NAN;
	public ScaleModeExtended scalingMode = ScaleModeExtended.ScaleToFit;
	
	public virtual void Awake()
	{        
		// check unspecified value
		if (aspectRatioTypeInEditorMode != AspectRatioExtended.NAN)
        {
            if( scalingMode != ScaleModeExtended.NAN )
            {
            	// main scaling
                scaleTheTextureWithScreen();
            }
        }
        else
            Debug.LogError("Current Aspect Ratio should be set to use scaling!");
	}

	public virtual bool isAspectRatioSameWithEditor() 
	{
 		return true;	
	}

	//check this: http://forum.unity3d.com/threads/51475-Scaling-a-gui-texture-using-script		
	public virtual void scaleTheTextureWithScreen()
	{
		float editorAspectRatio = 0.0f; // aspect ratio in float
		
		// Multiplying by 1.0f forces float division; 1024×768 gives 1.3333334.
		float currentAspectRatio = Screen.width*1.0f / Screen.height; // ensure to use at least one float
        // Width-to-height ratio of the texture's current scale, used to keep its proportions in
        // the formulas below.
        float scaleThisGuiTextureScale = transform.localScale.x / transform.localScale.y;

		switch(this.aspectRatioTypeInEditorMode)
		{			
			case AspectRatioExtended.iPhone :
				editorAspectRatio = 1.5f;
                break;
			case AspectRatioExtended.iPad :
				editorAspectRatio = 1.3333334f;      
                break;
			default :
				editorAspectRatio = -1;
				break;
		}
               
         
        // These are exact float comparisons, so only screens whose ratio rounds to exactly these
        // values are recognised; any other screen becomes NAN and no scaling happens.
        if (currentAspectRatio == 1.5f || currentAspectRatio == 1.5f)
            this.aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPhone;
        else if (currentAspectRatio == 1.3333334f || currentAspectRatio == 1.3333334f)
            this.aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPad;
        else
            this.aspectRatioTypeInCurrentDevice = AspectRatioExtended.NAN;

        Debug.Log("Aspect Ratio Type Current Device : " + this.aspectRatioTypeInCurrentDevice);

		// further work
        if (this.aspectRatioTypeInEditorMode != this.aspectRatioTypeInCurrentDevice && // if not same device
            this.aspectRatioTypeInEditorMode != AspectRatioExtended.NAN && // if not NAN
            this.aspectRatioTypeInCurrentDevice != AspectRatioExtended.NAN // if not NAN
            )	 	                    
        {
            // For example, an iPhone layout (1.5) on an iPad screen (1.3333334) goes on to scale,
            // while an iPad layout on an iPhone screen returns here.
            if (editorAspectRatio <= currentAspectRatio) return;

            // ignore condition that other device is higher than editor mode
                        
            switch (this.scalingMode)
            {
                case ScaleModeExtended.ScaleToFit:
                    {
                        // With localScale (0.5,0.5), an iPhone layout on an iPad screen gives y =
                        // 0.5 × 1.3333 / (1.5 × 1) ≈ 0.444.
                        float itemWidth = transform.localScale.x * currentAspectRatio / (editorAspectRatio * scaleThisGuiTextureScale);
                        Vector3 scale = transform.localScale;
                        scale.y = itemWidth;
                        transform.localScale = scale;
                    }
                    break;
                case ScaleModeExtended.ScaleToFill:
                    {
                        // The same numbers give x = 0.5 × (1.5 × 1) / 1.3333 ≈ 0.5625.
                        float itemWidth = transform.localScale.y * (editorAspectRatio * scaleThisGuiTextureScale) / currentAspectRatio;
                        Vector3 scale = transform.localScale;
                        scale.x = itemWidth;
                        transform.localScale = scale;
                    }
                    break;
                default:
                    {
                    }
                    break;
            }

        }
	}            
}
