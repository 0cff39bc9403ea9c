using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Start menu that steps through time, language and level, then loads the track scene behind a
/// timed bar.
/// </summary>
public class Scenario : MonoBehaviour
{
	#region PublicDelegates
	public delegate void Action();
	#endregion

	#region PrivateDelegates
	/// <summary>
	/// Action, executed.
	/// </summary>
	private Action MyAction;
	#endregion

	#region PublicProperties
	public enum ScenarioStep
	{
		TIME,
		LANG,
		LEVEL,
		LOADING
	};
	#endregion
	
	#region PrivateProperties
	private float m_LoadingTime;
	#endregion

	#region InspectorProperties
	/// <summary>
	/// GameObjects reference for main, menus elements
	/// </summary>
	public GameObject min06;
	public GameObject langFR;
	public GameObject langNL;
	public GameObject debutant;
	public GameObject expert;
	public GameObject home;
	public GameObject loading;
	public GameObject loadingBarEmpty;
	public GameObject loadingBar;
	public GameObject loadingBarText;
	public GameObject choixStartDefaut;
	public Texture    textLevelFR;
	public Texture    textLevelNL;

	public Texture textDebutantFR;
	public Texture textExpertFR;
	public Texture textDebutantNL;
	public Texture textExpertNL;
	public Texture textLoadingFR;
	public Texture textLoadingNL;

	private ScenarioStep scenarioStep;
	#endregion

	#region UnityMethods
	/// <summary>
	/// Init delegates
	/// </summary>
	void Start ()
	{
		// Starts at the level step. The TIME and LANG handlers run only once Hide switches to
		// them.
		MyAction = new Action(ActionLevel);

		m_LoadingTime = 8.0f;


	}
	

	/// <summary>
	/// Execute delegates, hide stuff.
	/// </summary>
	void Update ()
	{
		if(MyAction!=null){
			MyAction();
		}
		
		// Hide runs after the action, so a step change made by a click takes effect in the same
		// frame.
		Hide();
	}
	#endregion

	void ActionTemps()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(min06.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition))
			{
				TrainDS.ScenarioDS.Temps = TrainDS.ScenarioDS.TypeTemps.MIN06;// temps de course: 06

				scenarioStep = ScenarioStep.LANG;
			}
		}
	}

	void ActionLangue ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(langFR.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition))
			{
				TrainDS.ScenarioDS.Langue = TrainDS.ScenarioDS.TypeLangue.FR;

				scenarioStep = ScenarioStep.LEVEL;
			}
			else if(langNL.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition))
			{
				TrainDS.ScenarioDS.Langue = TrainDS.ScenarioDS.TypeLangue.NL;

				scenarioStep = ScenarioStep.LEVEL;

				// Only the NL choice swaps the level background and re-places the two buttons.
				// Positions are screen fractions of the background rect.
				choixStartDefaut.GetComponent<GUITexture>().texture = textLevelNL;
				Rect rect = choixStartDefaut.GetComponent<GUITexture>().GetScreenRect();
				debutant.transform.localScale = new Vector3(rect.width/Screen.width*0.2f,
				rect.height/Screen.height*0.13f,1);
				debutant.transform.position = new Vector3((rect.xMin+rect.width*0.5f)/Screen.width,
				(rect.yMin+rect.height*0.13f)/Screen.height,1);
				expert.transform.localScale = new Vector3(rect.width/Screen.width*0.2f,
				rect.height/Screen.height*0.13f,1);
				expert.transform.position = new Vector3((rect.xMin+rect.width*0.8f)/Screen.width,
				(rect.yMin+rect.height*0.13f)/Screen.height,1);
			}
		}
	}

	/// <summary>
	/// Executed by button from levels menu.
	/// Come from Levels, go to track
	/// </summary>
	void ActionLevel ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(debutant.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition))
			{
				TrainDS.ScenarioDS.Level = TrainDS.ScenarioDS.TypeLevel.DEBUTANT;

				scenarioStep = ScenarioStep.LOADING;
			}
			else if(expert.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition))
			{
				TrainDS.ScenarioDS.Level = TrainDS.ScenarioDS.TypeLevel.EXPERT;

				scenarioStep = ScenarioStep.LOADING;
			}
			else if(home.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition))
			{
				scenarioStep = ScenarioStep.TIME;
				// The scene reload also resets scenarioStep, so setting TIME here matters only
				// until the new scene loads.
				Application.LoadLevel("Scenario");
			}
		}
	}

	/// <summary>
	/// Hide the story board elements that are not needed,
	/// and show next ones.
	/// </summary>
	void Hide ()
	{
		// LANG step and hide the element back if active
		if(scenarioStep == ScenarioStep.LANG && !langFR.transform.parent.gameObject.activeSelf)
		{
			HideSwitch(langFR);

			MyAction = ActionLangue;
		}
		// LEVEL step and hide the element back if active
		else if(scenarioStep == ScenarioStep.LEVEL && !debutant.transform.parent.gameObject.activeSelf)
		{
			debutant.GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR)? textDebutantFR:textDebutantNL;
			expert.GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR)? textExpertFR:textExpertNL;
			
			HideSwitch(debutant);

			MyAction = ActionLevel;
		}
		else if(scenarioStep == ScenarioStep.LOADING){
			if(!loadingBar.transform.parent.gameObject.activeSelf){
				
				loading.GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR)? textLoadingFR:textLoadingNL;
				
				HideSwitch(loadingBar);

				// Clearing the action stops further clicks from changing the step while loading.
				MyAction = null;
				StartCoroutine("LoadingTrain");
			}
		}
	}

	/// <summary>
	/// Hides the given GameObject and enable the next Storyboard step. 
	/// </summary>
	/// <param name="go">Go.</param>
	void HideSwitch(GameObject go)
	{
		// Deactivates every menu group, then activates only the parent of the given object.
		loadingBar.transform.parent.gameObject.SetActive(false);
		min06.transform.parent.gameObject.SetActive(false);
		langFR.transform.parent.gameObject.SetActive(false);
		debutant.transform.parent.gameObject.SetActive(false);
		
		go.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Loads the Train Scene with specific settings
	/// </summary>
	IEnumerator LoadingTrain ()
	{
		// etablit les positions des barres en fonction du rectangle parent
		Rect loadingTextureRect = loading.GetComponent<GUITexture>().GetScreenRect();

		// The bar is sized and placed from the loading texture rect, as screen fractions.
		loadingBar.transform.localScale = new Vector3(0.3f * loadingTextureRect.width / Screen.width,
			0.05f*loadingTextureRect.height / Screen.height, loadingBar.transform.localScale.z);
		// on veut se calquer au rect parent:
		loadingBar.transform.position = new Vector3((loadingTextureRect.center.x/Screen.width) - loadingBar.transform.localScale.x/2.0f,
		                                            (0.35f*loadingTextureRect.height + loadingTextureRect.yMin)/Screen.height, loadingBar.transform.position.z);

		loadingBarEmpty.transform.localScale = loadingBar.transform.localScale;
		// meme hauteur que la barre pleine:
		loadingBarEmpty.transform.position = new Vector3((loadingTextureRect.center.x/Screen.width),
		                                                 (0.35f*loadingTextureRect.height + loadingTextureRect.yMin)/Screen.height, loadingBarEmpty.transform.position.z);


		Vector3 barScale = loadingBar.transform.localScale;
		float internalTimer = m_LoadingTime;
		// We have to wait one frame before we can start async loading.
		yield return null;
		
		
		AsyncOperation ao = Application.LoadLevelAsync("track");
		// The track scene loads in the background but is not activated until the bar has finished.
		ao.allowSceneActivation = false;
		
		// The bar fills over m_LoadingTime seconds, whatever the actual load progress. Example: 4
		// s into 8 s gives width 0.3.
		while ((internalTimer -= Time.deltaTime) > 0)
		{
			barScale.x = Mathf.Lerp( 0.0f, 0.6f, 1-(internalTimer/m_LoadingTime) );
			loadingBar.transform.localScale = barScale;
			yield return null;
		}

		loadingBarText.GetComponent<LoadingBarText>().ShowText = true;
		yield return null;
		
		ao.allowSceneActivation = true;
		
		// This loop ends as soon as the track scene is activated.
		while (!ao.isDone)	// async op has finished
			yield return null;
		
	}
}
