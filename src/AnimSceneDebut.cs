/*
 * Drives the opening of a run: a full-screen start image, then a station image, then a timed
 * signal sequence before the player drives. The typeInfo state decides what LateUpdate reacts to.
 * In START, a tap on okBtn moves to the station screen. In STATION, okBtn hides the overlay and
 * returnBtn goes back to the start image. Hide unpauses the shared train and launches
 * DepartureProcedure, which steps through the red, green, Ptr and Led objects on timers that only
 * advance while the train is unpaused, then starts the hour counter and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class AnimSceneDebut : MonoBehaviour
{
    public enum TypeInfo
    {
        START,
        STATION,
        DEPARTUREPROCEDURE,
    }
    /// <summary>
    /// Starts at START, the first enum value, and Start sets it again through Intro.
    /// </summary>
    private TypeInfo typeInfo;

    public GameObject ambiantSound;

    public GameObject okBtn;
    public GameObject returnBtn;

    public Texture startFR;
    public Texture startFRMobile;
    public Texture startNL;
    public Texture startNLMobile;
    public Texture stationFR;
    public Texture stationNL;

    /// <summary>
    /// Seconds of unpaused play the red light stays up before the green one; Range limits inspector
    /// input to 0..15.
    /// </summary>
    [Range(0, 15)]
    public float timeBeforeGreen = 5f;
    [Range(0, 15)]
    public float timeBeforePtr = 1f;
    [Range(0, 15)]
    public float timeBeforeLed = 1f;

    public GameObject feuRouge;
    public GameObject feuVert;
    public GameObject feuPtr;
    public GameObject feuLed;

    public GreenSound greenSound;

    void Start()
    {
        Intro();
    }

    void LateUpdate()
    {
        // A tap is a single touch whose phase is Ended this frame; with two fingers down nothing
        // reacts.
        if (typeInfo == TypeInfo.START)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    Rect pos = okBtn.guiTexture.GetScreenRect();
                    if (pos.Contains(Input.GetTouch(0).position))
                    {
                        IntroNext();
                    }
                }
            }
        }
        else if (typeInfo == TypeInfo.STATION)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    Rect pos = okBtn.guiTexture.GetScreenRect();
                    if (pos.Contains(Input.GetTouch(0).position))
                    {
                        // Returning here keeps the same tap from also being tested against
                        // returnBtn, which would call Intro right after Hide.
                        Hide();
                        return;
                    }
                }
            }
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    Rect pos = returnBtn.guiTexture.GetScreenRect();
                    if (pos.Contains(Input.GetTouch(0).position))
                    {
                        Intro();
                    }
                }
            }
        }
    }

    private void Hide()
    {
        // Leaving START and STATION makes LateUpdate ignore all later taps.
        typeInfo = TypeInfo.DEPARTUREPROCEDURE;

        okBtn.SetActive(false);
        returnBtn.SetActive(false);

        // Only the texture is cleared; the object must stay alive because the coroutine below runs
        // on it.
        GetComponent<GUITexture>().texture = null;

        TrainDS.Train.Instance.Pause = false;

        StartCoroutine("DepartureProcedure");

        if (ambiantSound != null)
        {
            AudioSource a = ambiantSound.GetComponent<AudioSource>();
            if (a != null)
                a.Play();
        }
    }

    private void Intro()
    {
        typeInfo = TypeInfo.START;

        // Any language other than FR gets the NL image; this screen uses the mobile variants.
        this.guiTexture.texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? startFRMobile : startNLMobile;
        AspectRatioHelper.StrechToScreenMaintainingAspectRatio(GetComponent<GUITexture>());
        okBtn.SetActive(true);
        returnBtn.SetActive(false);

        // A paused train freezes the lever in ButtonManipulator and the timers in
        // DepartureProcedure.
        TrainDS.Train.Instance.Pause = true;
    }

    private void IntroNext()
    {
        typeInfo = TypeInfo.STATION;

        GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? stationFR : stationNL;
        okBtn.SetActive(true);
        returnBtn.SetActive(true);

        TrainDS.Train.Instance.Pause = true;
    }

    private IEnumerator DepartureProcedure()
    {
        TrainDS.Train.Instance.DepartureProcedure = true;
        Debug.Log("DepartureProcedure: on");

        // Each wait adds Time.deltaTime only on unpaused frames, so with timeBeforeGreen at 5 the
        // red light shows for 5 seconds of unpaused play, however long any pause lasts.
        float internalTimer = 0;
        while (internalTimer < timeBeforeGreen)
        {
            if (!TrainDS.Train.Instance.Pause)
                internalTimer += Time.deltaTime;
            yield return null;
        }

        feuRouge.SetActive(false);
        feuVert.SetActive(true);

        internalTimer = 0;
        while (internalTimer < timeBeforePtr)
        {
            if (!TrainDS.Train.Instance.Pause)
                internalTimer += Time.deltaTime;
            yield return null;
        }

        feuVert.SetActive(false);
        feuPtr.SetActive(true);

        internalTimer = 0;
        while (internalTimer < timeBeforeLed)
        {
            if (!TrainDS.Train.Instance.Pause)
                internalTimer += Time.deltaTime;
            yield return null;
        }

        feuPtr.SetActive(false);
        feuLed.SetActive(true);

		// Requires a GUI/Hour object carrying an Hour component; otherwise this line throws and
		// the flag reset and Destroy below never run.
		GameObject.Find("GUI/Hour").GetComponent<Hour>().CountTime = true;

        Debug.Log("DepartureProcedure: off");
        TrainDS.Train.Instance.DepartureProcedure = false;

        // Destroying the object also ends this coroutine, since it runs on this component.
        Destroy(this.gameObject);
    }
}
