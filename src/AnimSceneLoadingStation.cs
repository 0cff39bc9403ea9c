/*
 * Handles a station stop: it shows a language-specific info overlay with the train paused. After
 * okBtn is tapped, it waits timeBeforeGuide seconds, plays the controller animation, whistles and
 * closes the doors. typeInfo only gates the tap handling in LateUpdate. CanCloseDoors is false
 * while the guide sequence runs and true just before the object destroys itself. At that point the
 * train's InnerPassengers is set and its DepartureProcedure flag is cleared.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Guarantees the AudioSource that Start fetches and loads with the whistle clip.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AnimSceneLoadingStation : MonoBehaviour
{
    public enum TypeInfo
    {
        INFO,
        DEPART,
    }
    private TypeInfo typeInfo;

    public GameObject okBtn;

    public Texture infoFR;
    public Texture infoNL;

    public float timeGuideReturn = 4.0f;
    public float timeBeforeGuide;
    /// <summary>
    /// Folder under a Resources directory, read with Resources.LoadAll in GuidePlay.
    /// </summary>
    public string PathGuideTextures = "Textures/10-Controleur";

    public AudioClip whistle;

    public GameObject goGuide;

    private AudioSource aS;
    private Door door;

    public bool CanCloseDoors;

    void Start()
    {
        TrainDS.Train.Instance.Pause = true;

        GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? infoFR : infoNL;
        AspectRatioHelper.StrechToScreenMaintainingAspectRatio(GetComponent<GUITexture>());

        aS = GetComponent<AudioSource>();
        aS.clip = whistle;

        // Found by scene path; without a GUI/Door object carrying Door, Start throws on this line.
        door = GameObject.Find("GUI/Door").GetComponent<Door>();
    }

    void LateUpdate()
    {
        if (typeInfo == TypeInfo.INFO)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    Rect pos = okBtn.guiTexture.GetScreenRect();
                    if (pos.Contains(Input.GetTouch(0).position))
                    {
                        Hide();
                    }
                }
            }
        }
    }

    private void Hide()
    {
        GetComponent<GUITexture>().texture = null;
        okBtn.SetActive(false);

        // DEPART stops LateUpdate from handling further taps on okBtn.
        typeInfo = TypeInfo.DEPART;

        TrainDS.Train.Instance.Pause = false;

        StartCoroutine("DepartureProcedure");
    }

    private void ShowGuide()
    {
        CanCloseDoors = false;
        GameObject.Find("Main Camera/Controleur").GetComponent<AnimationControleur>().playAnimation();
        StartCoroutine("LaunchSound");
    }

    private IEnumerator LaunchSound()
    {
        Debug.Log("va siffler");
        // Timeline after ShowGuide: 6 s, the whistle, then the rest of timeGuideReturn, then 2 s;
        // with a clip no longer than timeGuideReturn the doors close timeGuideReturn + 2 s after
        // the whistle starts, e.g. 6 s with the default 4.
        yield return new WaitForSeconds(6);
        Debug.Log("siffle");
        aS.Play();
        yield return new WaitForSeconds(aS.clip.length);
        yield return new WaitForSeconds(timeGuideReturn - aS.clip.length);
        yield return new WaitForSeconds(2);
        door.DoorClose();
        CanCloseDoors = true;
        TrainDS.Train.Instance.InnerPassengers = true;
        TrainDS.Train.Instance.DepartureProcedure = false;
        Destroy(this.gameObject);
    }

    private void HideGuide()
    {
        goGuide.GetComponent<GUITexture>().texture = null;
    }

    private IEnumerator DepartureProcedure()
    {
        yield return new WaitForSeconds(timeBeforeGuide);

        ShowGuide();
    }

    private IEnumerator GuidePlay()
    {
        // Textures are shown one per frame in the order LoadAll returns them; the last stays up
        // until the whistle stops playing.
        Texture[] guideTextures = Resources.LoadAll<Texture>(PathGuideTextures);

        foreach (Texture guideTexture in guideTextures)
        {
            goGuide.GetComponent<GUITexture>().texture = guideTexture;
            yield return null;
        }

        while (aS.isPlaying)
        {
            yield return null;
        }

        HideGuide();
    }
}
