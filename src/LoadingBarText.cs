/*
 * Draws an optional bold, white, centred label showing Text in a fixed screen rectangle on each
 * GUI pass, but only while ShowText is set.
 */
using TrainDS;
using UnityEngine;

public class LoadingBarText : MonoBehaviour {

	public bool		ShowText=false;
	public string 	Text=string.Empty;

	/// <summary>
	/// The rectangle is derived from the screen size once and never recomputed, so later resolution
	/// changes do not move the label.
	/// </summary>
	private Rect 	m_Rect = new Rect( Screen.width / 2.75f, Screen.height / 1.6f, Screen.width / 3.72f, Screen.height / 21.42f );
	private GUIStyle m_GUIStyle = new GUIStyle( GUIStyle.none );
	
	// Use this for initialization
	void Start () {

		m_GUIStyle.fontStyle = FontStyle.Bold;
		m_GUIStyle.fontSize = 16;
		m_GUIStyle.alignment = TextAnchor.MiddleCenter;
		m_GUIStyle.normal.textColor = Color.white;
		
	}

	void OnGUI() {
		if( ShowText )
			GUI.Label( m_Rect, Text, m_GUIStyle );
	}
}
