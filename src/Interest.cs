/*
 * Works as an end screen. Start shows the language-specific texture, and in Update a finished
 * first touch opens the jobs site on jobs or reloads the Scenario scene on replay.
 */
using UnityEngine;

public class Interest : MonoBehaviour
{
    public Texture ixneVanFr;
    public Texture ixneVanNl;
    public GameObject jobs, replay, ixneVan;

    private int ln;
    /// <summary>
    /// Indexed by ln, so entry 0 is the FR site and entry 1 is for any other language.
    /// </summary>
    readonly string[] url = {
		"http://www.jobs-fr.example/",
		"http://www.jobs-nl.example/"
	};

    private void Start()
    {
        ln = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? 0 : 1;
        if (ln == 0)
            ixneVan.GetComponent<GUITexture>().texture = ixneVanFr;
        else
            ixneVan.GetComponent<GUITexture>().texture = ixneVanNl;
    }

	private void Update ()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// HitTest is given the touch position in screen pixels.
				if(jobs.guiTexture.HitTest(Input.GetTouch(0).position))
				{
					Application.OpenURL(url[ln]);
				}
			}
		}
        // This check is separate, so a touch ending where both textures overlap triggers both
        // actions in the same frame.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (replay.guiTexture.HitTest(Input.GetTouch(0).position))
                {
                    Application.LoadLevel("Scenario");
                }
            }
        }
    }
}
