/*
 * Turns a vertical drag on the traction lever into a signed notch index. Each frame it converts
 * that index into the train's acceleration, plays motor and brake sounds, and updates a smiley
 * that can cost score points. Update runs in a fixed order: reset the lever while paused, read
 * touch, compute acceleration, refresh the smiley, play sounds, then store the index. HandleSounds
 * uses that stored index to spot a step to a harder brake notch. Positive indices pick traction
 * values from acceleration, while zero and negative indices go to ComputeAcceleration as they are.
 */
using UnityEngine;
using System.Linq;
using System.Collections;

public class ButtonManipulator : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until an instance has awakened and then holds the last one
    /// to do so.
    /// </summary>
    public static ButtonManipulator Singleton { get; private set; }

    private ButtonManipulator()
    {
    }

    void Awake()
    {
        Singleton = this;
    }

    /// <summary>
    /// Traction per positive notch 1..5; entry 0 is never read because notch 0 is passed to
    /// ComputeAcceleration as zero.
    /// </summary>
    public float[] acceleration = new float[6] { 0, 1.5f, 3, 4.5f, 6, 7.5f };

    /// <summary>
    /// Limit checked by UpAccel and DownAccel only; touch input can reach notch 5 or -5 whatever
    /// this is set to.
    /// </summary>
    [Range(1, 5)]
    public int maxAccIndex = 5;

    public int smileyDecreasePoint = 2;
    public float smileyTime = 1.5f;
    public float smileyUpgradeTime = 5f;

    public Texture[] smileyTexure = new Texture[5];
    public GameObject smiley;
    private int smileyCurrent;

    public GameObject breakZone;
    private bool isBreakZone;

    public AudioSource audioAcceleration;
    public AudioSource audioDeceleration;
    private bool isSoundPlaying;

    /// <summary>
    /// Normalized screen heights of each notch above and below the neutral 0.50; posDown[5] to
    /// posUp[5], 0.205..0.795, is the lever's whole travel.
    /// </summary>
    private float[] posUp = new float[6] { 0.50f, 0.55f, 0.615f, 0.675f, 0.735f, 0.795f };
    private float[] posDown = new float[6] { 0.50f, 0.45f, 0.395f, 0.32f, 0.26f, 0.205f };

    public float Acceleration_TEST;

    private int m_LastControllerTractionIndex = 0;
    private int m_ControllerTractionIndex = 0;
    public int ControllerTractionIndex
    {
        get
        {
            return m_ControllerTractionIndex;
        }
    }

    private delegate void Action();
    private Action MyAction;

    void Start()
    {
        smileyCurrent = 0;
        smiley.GetComponent<GUITexture>().texture = smileyTexure[smileyCurrent];
        // SmileyDecreasePoint sets this back to null, so the smiley penalty is taken at most once
        // per component lifetime.
        MyAction = SmileyDecreasePoint;
    }

    void Update()
    {
        if (TrainDS.Train.Instance.Pause)
        {
            AccIndexReset();
        }
        HandleControls();
        ComputeAcceleration();
        SmileyCheckSimple();
        HandleSounds();

        // Stored after HandleSounds so the next frame compares its index against this one.
        m_LastControllerTractionIndex = m_ControllerTractionIndex;
    }

    private void HandleControls()
    {
        // quit
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();

        if (TrainDS.Train.Instance.Pause)
            return;

        // manipulating acceleration
        if (Input.touchCount >= 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                // The lever only follows a drag that began inside breakZone; a touch starting
                // elsewhere never moves it.
                if (breakZone.guiTexture.GetScreenRect().Contains(t.position))
                {
                    isBreakZone = true;
                }
            }
            else if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
            {
                if (isBreakZone)
                {
                    Vector3 position = transform.position;
                    // Input.mousePosition, which Unity also feeds from touches, is scaled to a
                    // 0..1 screen height and clamped to the lever's travel.
                    position.y = Mathf.Clamp(Input.mousePosition.y / Screen.height, posDown[5], posUp[5]);
                    transform.position = position;

                    // si on nous force à utiliser le frein à fond on n'autorise pas de frein intermédiaire
                    // (cas où on est arrivé trop vite avant des feux)
                    if (!TrainDS.Train.Instance.FreezeAction)
                    {
                        // acceleration
                        if (position.y >= posUp[0])
                        {
                            // Keeps the last threshold reached while walking up; y = 0.62 passes
                            // 0.50, 0.55 and 0.615, stops at 0.675, and gives notch 2.
                            for (int pos = 0; pos < posUp.Length; pos++)
                            {
                                if (position.y >= posUp[pos])
                                {
                                    m_ControllerTractionIndex = pos;
                                }
                                else
                                    break;
                            }
                        }
                        else // breaking
                        {
                            // Same scan downward with a negative result; y = 0.40 passes 0.50 and
                            // 0.45 but not 0.395, giving -1, and y = 0.48 stays at 0.
                            for (int pos = 0; pos < posDown.Length; pos++)
                            {
                                if (position.y <= posDown[pos])
                                {
                                    m_ControllerTractionIndex = -pos;
                                }
                                else
                                    break;
                            }
                        }
                    }
                }
            }
            else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                if (isBreakZone)
                {
                    // Releasing keeps the current notch; only the drag flag is cleared.
                    isBreakZone = false;
                }
            }
        }
    }

    private void ComputeAcceleration()
    {
        if (TrainDS.Train.Instance.FreezeAction)
        {
            // FreezeAction forces full braking: -acceleration.Length + 1 is -5 with six entries.
            TrainDS.Train.Instance.Acc = TrainDS.Train.Instance.ComputeAcceleration(-acceleration.Length + 1);
        }
        else
        {
            // Braking strength is the notch value itself, e.g. -3, while traction is looked up in
            // the table, e.g. notch 2 gives 3.
            TrainDS.Train.Instance.Acc = TrainDS.Train.Instance.ComputeAcceleration(m_ControllerTractionIndex > 0 ? acceleration[m_ControllerTractionIndex] : m_ControllerTractionIndex);
        }

        // With braking at zero speed the acceleration is held at zero.
        if (TrainDS.Train.Instance.Acc < 0 && TrainDS.Train.Instance.Vit == 0)
        {
            TrainDS.Train.Instance.Acc = 0;
        }

        Acceleration_TEST = TrainDS.Train.Instance.Acc;
    }

    private void HandleSounds()
    {
        if (m_ControllerTractionIndex > 0 && !TrainDS.Train.Instance.Pause)
        {
            if (!audioAcceleration.isPlaying)
                audioAcceleration.Play();

            // Volume follows the notch's share of the top traction: notch 3 gives 0.8 * 4.5 / 7.5
            // = 0.48.
            audioAcceleration.volume = 0.8f * acceleration[m_ControllerTractionIndex] / acceleration[acceleration.Length - 1];
        }
        else
        {
            audioAcceleration.Stop();
            // The brake sound starts once each time the lever moves to a harder brake notch and is
            // not restarted while it is still playing.
            if (m_ControllerTractionIndex < 0 && m_ControllerTractionIndex < m_LastControllerTractionIndex)
            {
                if (!audioDeceleration.isPlaying)
                {
                    audioDeceleration.loop = false;
                    audioDeceleration.Play();
                }
            }
        }
    }

    /// <summary>
    /// Modif the acceleration by i
    /// </summary>
    /// <param name="i"></param>
    private void ModifAccel(int i)
    {
        m_ControllerTractionIndex += i;

        Vector3 position = transform.position;
        // Moves the lever to the notch's height; bounds are not checked here, so callers must keep
        // the index within -5..5.
        position.y = m_ControllerTractionIndex >= 0 ? posUp[m_ControllerTractionIndex] : posDown[-m_ControllerTractionIndex];
        transform.position = position;
    }

    /// <summary>
    /// Acceleration controller up.
    /// </summary>
    private void UpAccel()
    {
        if (m_ControllerTractionIndex == maxAccIndex)
            return;
        ModifAccel(1);
    }

    /// <summary>
    /// Acceleration controller down.
    /// </summary>
    private void DownAccel()
    {
        if (m_ControllerTractionIndex == -maxAccIndex)
            return;
        ModifAccel(-1);
    }

    private void AccIndexReset()
    {
        m_ControllerTractionIndex = 0;
        Vector3 position = transform.position;
        // posUp[0] is the neutral 0.50 height.
        position.y = posUp[m_ControllerTractionIndex];
        transform.position = position;
    }

    /// <summary>
    /// Restart.
    /// </summary>
    void Reset()
    {
        // Unity calls Reset in the editor when the component is added or reset from the inspector.
        TrainDS.Train.Instance.Init(160);
        m_ControllerTractionIndex = 0;
        Vector3 position = transform.position;
        position.y = posUp[m_ControllerTractionIndex];
        transform.position = position;
        Camera.main.transform.position = TrainDS.Train.Instance.CamPosOrigin;
    }

    /// <summary>
    /// Permet de prendre un malus.
    /// </summary>
    private void SmileyDecreasePoint()
    {
        // Cleared first so the score penalty below is applied only once.
        MyAction = null;
        Debug.Log("Smiley: Bad");
        TrainDS.ScoreDS.Decrease(smileyDecreasePoint);
    }

    private void SmileyCheckSimple(int i)
    {
        i = Mathf.Abs(i);
        // Magnitudes 0 and 1 both map to the first texture, others to one less; -3 gives 2.
        smileyCurrent = (i == 0 || i == 1) ? 0 : i - 1;

        smiley.GetComponent<GUITexture>().texture = smileyTexure[smileyCurrent];
        if (MyAction != null)
        {
            if (smileyCurrent == 4)// attention a la porter de l'enum
            {
                MyAction();
            }
        }
    }

    private IEnumerator DecelerationSound()
    {
        // Flag stays true for the clip's length after PlayOneShot.
        isSoundPlaying = true;
        audioDeceleration.PlayOneShot(audioDeceleration.clip);
        yield return new WaitForSeconds(audioDeceleration.clip.length);
        isSoundPlaying = false;
    }

    public int SmileyDEBUG;

    /// <summary>
    /// Ajuste l'etat de l'emoji en fonction de l'acceleration courante et des donnees du tableau d'acceleration
    /// </summary>
    private void SmileyCheckSimple()
    {
        if (TrainDS.Train.Instance.FreezeAction)
        {
            smileyCurrent = 4;
        }
        else
        {
            // Traction scales acceleration by 20 over the table maximum, and the 0.001 keeps the
            // divisor non-zero for an all-zero table. For example, Acc 0.5 gives 10 / 7.501 ≈
            // 1.33, which becomes 1. Otherwise speed times notch times 3.6 over 100 is used, so
            // Vit 20 at notch -3 gives 2.16, which becomes 2. At notch 0 this is always 0.
            if (m_ControllerTractionIndex > 0)
                smileyCurrent = (int)Mathf.Abs((TrainDS.Train.Instance.Acc * 20) / (acceleration.Max() + 0.001f));
            else
                smileyCurrent = (int)Mathf.Abs((TrainDS.Train.Instance.Vit * m_ControllerTractionIndex * 3.6f) / 100f);
        }
        // Records the raw value before it is clamped.
        SmileyDEBUG = smileyCurrent;

        // Clamped to the five texture indices; reaching 4 triggers the one-time penalty through
        // MyAction.
        smileyCurrent = Mathf.Clamp(smileyCurrent, 0, 4);
        smiley.GetComponent<GUITexture>().texture = smileyTexure[smileyCurrent];
        if (MyAction != null)
        {
            if (smileyCurrent == 4)// attention a la porter de l'enum
            {
                MyAction();
            }
        }
    }
}
