/*
 * Shows a pause/play toggle button and, while paused, a pause indicator. Both are laid out from
 * fractional rects that are rescaled to the screen every frame. A click flips the local flag and
 * writes it to Train.Instance.Pause. The button is hidden whenever the train's pause state differs
 * from the local flag.
 */
using TrainDS;
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	private bool m_IsAppPaused = false;

	private bool IsButtonActive { get { return (this.m_IsAppPaused && Train.Instance.Pause) || (!this.m_IsAppPaused && !Train.Instance.Pause); } }

	public Rect PauseButtonRect;
	public Texture2D PauseButtonTexturePause;
	public Texture2D PauseButtonTexturePlay;
	/// <summary>
	/// Shows the play icon while paused and the pause icon while running.
	/// </summary>
	public Texture2D PauseButtonTexture { get { return (this.m_IsAppPaused) ? this.PauseButtonTexturePlay : this.PauseButtonTexturePause; } }

	public Rect PauseIndicationRect;
	public Texture2D PauseIndicationTexture;

	private Rect EffectivePauseButtonRect = new Rect();
	private Rect EffectivePauseIndicationRect = new Rect();

	private GUIStyle PauseButtonGUIStyle;

	void Awake()
	{
		this.PauseButtonGUIStyle = new GUIStyle()
		{
			normal = new GUIStyleState()
			{
				background = this.PauseButtonTexture
			}
		};

		this.SetRectEffectiveSizes();
	}

	void Update()
	{
		this.SetRectEffectiveSizes();
	}

	void OnGUI()
	{
		if( this.IsButtonActive )
		{
			if( GUI.Button( this.EffectivePauseButtonRect, string.Empty, this.PauseButtonGUIStyle ) )
			{
				this.m_IsAppPaused = !this.m_IsAppPaused;
				// The style is built only once, in Awake, so its background has to be swapped here
				// to match the new state.
				this.PauseButtonGUIStyle.normal.background = this.PauseButtonTexture;

				Train.Instance.Pause = this.m_IsAppPaused;
			}
		}

		if( this.m_IsAppPaused == true )
		{
			GUI.DrawTexture( this.EffectivePauseIndicationRect, this.PauseIndicationTexture, ScaleMode.ScaleToFit );
		}
	}

	/// <summary>
	/// The inspector rects hold screen fractions, so an x of 0.9 on a 1000-pixel-wide screen gives
	/// 900 pixels.
	/// </summary>
	private void SetRectEffectiveSizes()
	{
		this.EffectivePauseButtonRect.Set(	PauseButtonRect.x * Screen.width, PauseButtonRect.y * Screen.height,
											PauseButtonRect.width * Screen.width, PauseButtonRect.height * Screen.height );

		this.EffectivePauseIndicationRect.Set(	PauseIndicationRect.x * Screen.width, PauseIndicationRect.y * Screen.height,
												PauseIndicationRect.width * Screen.width, PauseIndicationRect.height * Screen.height );
	}
}
