/*
 * Reapplies an AspectRatioHelper fit to the attached GUITexture every frame, so the scaling
 * follows screen size changes. AROperation picks which fit is applied, and frames with no texture
 * assigned are skipped.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class AspectRatioKeeper : MonoBehaviour
{
	public enum AspectRatioOperation
	{
		StrechToScreenMaintainingAspectRatio,
		MaintainAspectRatio
	}
	
	public AspectRatioOperation AROperation = AspectRatioOperation.StrechToScreenMaintainingAspectRatio;
	private GUITexture m_GUITexture;
	
	void Start () 
	{
		// Cached once here, so Update depends on Start having run first.
		m_GUITexture = GetComponent<GUITexture>();
	}
	
	void Update () 
	{
		if(m_GUITexture.texture != null)
		{
			switch(AROperation)
			{
			case AspectRatioOperation.StrechToScreenMaintainingAspectRatio:
				AspectRatioHelper.StrechToScreenMaintainingAspectRatio(m_GUITexture);
				break;
			case AspectRatioOperation.MaintainAspectRatio:
				AspectRatioHelper.MaintainAspectRatio(m_GUITexture);
				break;
			}
		}
	}
}
