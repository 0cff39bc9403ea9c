using UnityEngine;

public static class AspectRatioHelper
{
	/// <summary>
	/// Returns a viewport rect (0..1) for the largest centred box with the target aspect, with bars
	/// top and bottom or left and right.
	/// </summary>
	private static Rect GetScreenAspectRatioProjectionRect(float targetAspectWidth, float targetAspectHeight)
	{
		/*
		_______________________(1,1) 
		|   					|
		|	black box	  	|
		|						|
		|    				    |
		|---------------------|
		|very important red box|
		|---------------------|
		|						|
		|    				    |
		|	black box		    |
		|_______(0,0)__________|
		
		*/
		
		// get the screen ratio
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		// compute the resize ratio.
		float targetWidth = screenWidth * (targetAspectHeight / targetAspectWidth);
		
		// declare our return value
		float rectWidth = 1f;
		float rectHeight = 1f;
		float rectX = 0f;
		float rectY = 0f;
		
		// just a temp value used to center the red box
		float offset = 0f;
		
		// calculate the height to use for our cropping rect.
		rectHeight = targetWidth / screenHeight;
		
		// targetWidth is the box height in pixels at full screen width. At 16:9 on 1280x800 that
		// is 720, so rectHeight = 0.9 and rectY = 0.05.
		if(rectHeight > 1f)
		{
			// if the rect height is greater than 1 that means our red box is bigger than our screen.
			// its cool though we will just adjust the width to compensate, the resize ratio will stay intact;
			float targetHeight = screenHeight * (targetAspectWidth / targetAspectHeight);
			// Here the box is fitted to full height instead. At 4:3 on 1280x800, rectHeight would
			// be 1.2, so width = 1066.7/1280 = 0.833 and rectX = 0.083.
			rectWidth = targetHeight / screenWidth;
			rectHeight = 1f;
			offset = (1f - rectWidth) / 2f;
			rectX = offset;
		}
		else
		{
			offset = (1f - rectHeight) / 2f;
			rectY = offset;
		}
		
		return new Rect(rectX, rectY, rectWidth, rectHeight);
	}
	
	/// <summary>
	/// Converts the projection rect into a pixel inset centred on the origin, scaled by the
	/// original size.
	/// </summary>
	public static Rect GetPixelInsetToCropAccordingToAspectRatio(float originalWidth, float originalHeight, float targetAspectWidth, float targetAspectHeight)
	{
		// note: pay close attention to the fact that we subtract 1 from height and width, this is needed in
		// order for the crop to be accurate.
		Rect tempRect = GetScreenAspectRatioProjectionRect(targetAspectWidth, targetAspectHeight);
		tempRect.height -= 1;
		tempRect.width -= 1;
		
		// Example: a height of 0.9 becomes -0.1 after the subtraction. With originalHeight 600
		// that gives -60, so y = 30.
		tempRect.height *= originalHeight;
		tempRect.width *= originalWidth;
		
		// position our insets where they should go
		tempRect.y = -tempRect.height / 2f;
		tempRect.x = -tempRect.width / 2f;
		
		return tempRect;
	}
	
	/// <summary>
	/// Scales the GUITexture to the largest size that fits the screen without distortion. It also
	/// attaches a keeper that repeats this every frame. The texture must be set, since its size is
	/// divided by.
	/// </summary>
	public static void StrechToScreenMaintainingAspectRatio(GUITexture guiTexture)
	{
		if(guiTexture == null)
		{
			return;
		}
		
		float targetAspectRatio = (float)guiTexture.texture.width / (float)guiTexture.texture.height;
		float screenAspectRatio = (float)Screen.width / (float)Screen.height;
		
		// Example: a 4:3 texture on a 16:9 screen gives x = 1.333/1.778 = 0.75 and y = 1.
		guiTexture.transform.localScale = targetAspectRatio < screenAspectRatio ? 
			new Vector3((targetAspectRatio / screenAspectRatio), 1, 0) : 
				new Vector3(1, screenAspectRatio / targetAspectRatio, 0);
		
		AspectRatioKeeper arKeepr = guiTexture.GetComponent<AspectRatioKeeper>();
		
		if(arKeepr == null)
		{
			arKeepr = guiTexture.gameObject.AddComponent<AspectRatioKeeper>();
		}
		
		arKeepr.AROperation = AspectRatioKeeper.AspectRatioOperation.StrechToScreenMaintainingAspectRatio;
	}
	
	/// <summary>
	/// Uses the smaller current scale component as the height and derives the width, so the texture
	/// keeps its own aspect on this screen.
	/// </summary>
	public static void MaintainAspectRatio(GUITexture guiTexture)
	{
		if(guiTexture == null)
		{
			return;
		}
		
		float targetAspectRatio = (float)guiTexture.texture.width / (float)guiTexture.texture.height;
		float screenAspectRatio = (float)Screen.width / (float)Screen.height;
		
		float scaler = Mathf.Min(guiTexture.transform.localScale.x,guiTexture.transform.localScale.y);

		// Example: scaler 0.5 with a 2:1 texture on a 16:9 screen gives x = 0.5*2/1.778 ≈ 0.56.
		guiTexture.transform.localScale = new Vector3((scaler * targetAspectRatio) / screenAspectRatio, scaler, 0);
		
		AspectRatioKeeper arKeepr = guiTexture.GetComponent<AspectRatioKeeper>();
		
		if(arKeepr == null)
		{
			arKeepr = guiTexture.gameObject.AddComponent<AspectRatioKeeper>();
		}
		
		arKeepr.AROperation = AspectRatioKeeper.AspectRatioOperation.MaintainAspectRatio;
	}
}
