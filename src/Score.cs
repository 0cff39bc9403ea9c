/*
 * Builds the end-of-run results screen. It lays labels over a language-specific background and
 * computes four sub-scores: rules out of 50, time out of 20, questions out of 10 and consumption
 * out of 20. Their sum is shown as a percentage of 100, followed by a pass or retry banner. Start
 * must set fontSize during layout before calling the scoring methods, because each of them applies
 * it. Tapping OK resets the question score and loads the Interest scene.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    /// <summary>
    /// kWh above which consumption points drop, matching the kWh unit shown on the label.
    /// </summary>
    private const int IDEALCONSOMMATION = 40;

    public Texture backgroundFR;
    public Texture backgroundNL;

    public GameObject goRules;
    public GameObject goTime;
    public GameObject goConsommation;
    public GameObject goQuestions;
    public GameObject goTotal;

    public GameObject goCongrats;
    public GameObject goSmiley;
    public GameObject goRetry;
    public GameObject goOK;

    public Texture congratsFR;
    public Texture congratsNL;
    public Texture retryFR;
    public Texture retryNL;

    public Texture[] txtSmiley = new Texture[5];

    /// <summary>
    /// Percentage compared in Total; since the four maxima add up to 100, points and percent
    /// coincide.
    /// </summary>
    public int pointsRequired = 60;

    public int penaltyForLate = 5;


    private int total;

    private int fontSize = 30;

    private readonly int MAX_RULES = 50;

    private readonly int MAX_TIME = 20;

    private readonly int MAX_QUESTIONS = 10;

    private readonly int MAX_CONSOMMATION = 20;

    // Use this for initialization
    void Start()
    {
        // Requires a child named background; without it the next line throws.
        Transform background = transform.FindChild("background");
        background.GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? backgroundFR : backgroundNL;

        Rect backgroundRect = background.GetComponent<GUITexture>().GetScreenRect();

        // background est calé en mode landscape
        // à 85%, 68%, 52%, 38% et 20% de la hauteur de l'écran
        fontSize = (int)((backgroundRect.height / 390f) * 20);
        // Each position is a fraction of the background rect plus its screen offset, divided by
        // screen size to give viewport coordinates. For example, a background 800 px wide at xMin
        // 100 on a 1000 px screen gives (600 + 100) / 1000 = 0.7.
        goRules.transform.localPosition = new Vector3(((0.75f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.85f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goRules.transform.localPosition.z);
        goTime.transform.localPosition = new Vector3(((0.75f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.68f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goTime.transform.localPosition.z);
        goConsommation.transform.localPosition = new Vector3(((0.75f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.52f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goConsommation.transform.localPosition.z);
        goQuestions.transform.localPosition = new Vector3(((0.75f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.38f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goQuestions.transform.localPosition.z);
        goTotal.transform.localPosition = new Vector3(((0.75f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.2f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goTotal.transform.localPosition.z);
        goOK.transform.localPosition = new Vector3(((0.85f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.075f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goTotal.transform.localPosition.z);

        goSmiley.transform.localPosition = new Vector3(((0.70f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.09f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goTotal.transform.localPosition.z);
        goCongrats.transform.localPosition = new Vector3(((0.75f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.075f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goTotal.transform.localPosition.z);
        goRetry.transform.localPosition = new Vector3(((0.40f * backgroundRect.width) + backgroundRect.xMin) / Screen.width, ((0.075f * backgroundRect.height) + backgroundRect.yMin) / Screen.height, goTotal.transform.localPosition.z);

        // The total is computed once here; Update only handles font size and the OK tap.
        total = Rules() + Time() + Questions() + Consommation();
        Total();
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, but only to the time label and its child.
        goTime.GetComponent<GUIText>().fontSize = fontSize;
        goTime.transform.GetChild(0).GetComponent<GUIText>().fontSize = fontSize;

        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Rect pos = goOK.guiTexture.GetScreenRect();
                if (pos.Contains(Input.GetTouch(0).position))
                {
                    TrainDS.QuestionDS.ResetScore();
                    Application.LoadLevel("Interest");
                }
            }
        }
    }
    private int Rules()
    {
        goRules.GetComponent<GUIText>().fontSize = fontSize;
        goRules.GetComponent<GUIText>().text = TrainDS.ScoreDS.score + "/" + MAX_RULES;
        GameObject texture = goRules.transform.GetChild(0).gameObject;

        // Bands: 46..50 gives smiley 4, 31..45 gives 3, 0..30 gives 2; any score outside 0..50
        // keeps the texture set in the scene.
        if (MAX_RULES - 5 < TrainDS.ScoreDS.score && TrainDS.ScoreDS.score <= MAX_RULES)
        {
            texture.GetComponent<GUITexture>().texture = txtSmiley[4];
        }
        else if (MAX_RULES - 20 < TrainDS.ScoreDS.score && TrainDS.ScoreDS.score <= MAX_RULES - 5)
        {
            texture.GetComponent<GUITexture>().texture = txtSmiley[3];
        }
        else if (-1 < TrainDS.ScoreDS.score && TrainDS.ScoreDS.score <= MAX_RULES - 20)
        {
            texture.GetComponent<GUITexture>().texture = txtSmiley[2];
        }

        // The raw score is returned without clamping to MAX_RULES.
        return TrainDS.ScoreDS.score;
    }
    private int Time()
    {
        // Seconds; each full 6 s outside the 10..260 window costs a point, so 290 s gives (290 -
        // 260) / 6 = 5 and a time score of 15.
        int fastTimeThreshold = 10;
        int slowTimeThreshold = 260;

        int time = MAX_TIME;

        if (TrainDS.Train.Instance.LastTravelTime < fastTimeThreshold)
        {
            int penaltyOnTime = (fastTimeThreshold - TrainDS.Train.Instance.LastTravelTime) / 6;
            time -= penaltyOnTime;
        }
        else if (TrainDS.Train.Instance.LastTravelTime > slowTimeThreshold)
        {
            int penaltyOnTime = (TrainDS.Train.Instance.LastTravelTime - slowTimeThreshold) / 6;
            time -= penaltyOnTime;
        }

        if (time < 0)
            time = 0;

        int seconds = TrainDS.Train.Instance.LastTravelTime;

        // Integer division has already floored, so 125 s displays as 2m : 5s.
        int minutes = Mathf.CeilToInt(seconds / 60);
        int secondes = seconds % 60;

        goTime.GetComponent<GUIText>().fontSize = fontSize;
        goTime.transform.GetChild(0).GetComponent<GUIText>().fontSize = fontSize;
        goTime.transform.GetChild(0).GetComponent<GUIText>().text = string.Format("{0}m : {1}s", minutes, secondes);
        goTime.GetComponent<GUIText>().text = time + "/" + MAX_TIME;

        return time;
    }
    private int Questions()
    {
        goQuestions.GetComponent<GUIText>().fontSize = fontSize;

        goQuestions.GetComponent<GUIText>().text = TrainDS.QuestionDS.Score + "/" + MAX_QUESTIONS;
        // Counted as-is in the total, with no clamp to MAX_QUESTIONS.
        return TrainDS.QuestionDS.Score;
    }
    private int Consommation()
    {
        int point = MAX_CONSOMMATION;

        goConsommation.GetComponent<GUIText>().fontSize = fontSize;
        goConsommation.transform.GetChild(0).GetComponent<GUIText>().fontSize = fontSize;
        goConsommation.transform.GetChild(0).GetComponent<GUIText>().text = (int)TrainDS.Train.Instance.TotalPower + "kWh";

        if (TrainDS.Train.Instance.TotalPower > IDEALCONSOMMATION)
        {
            // Half a point per whole kWh above 40, in integer arithmetic: 57 kWh gives 17 / 2 = 8
            // and 12 points left.
            int penalty = ((int)TrainDS.Train.Instance.TotalPower - IDEALCONSOMMATION) / 2;
            point -= penalty;
        }
        if (point < 0)
            point = 0;

        goConsommation.GetComponent<GUIText>().text = point + "/" + MAX_CONSOMMATION;

        return point;
    }

    private void Total()
    {
        goTotal.GetComponent<GUIText>().fontSize = fontSize;

        // A total of 73 gives 73 / 100 * 100 = 73, printed as an unformatted float.
        float totalScore = (float)total / (float)(MAX_RULES + MAX_TIME + MAX_QUESTIONS + MAX_CONSOMMATION) * 100;

        goTotal.GetComponent<GUIText>().text = totalScore + "%";

        bool pass = totalScore >= pointsRequired;

        // The smiley and congratulations show on a pass, and the retry banner otherwise.
        goSmiley.SetActive(pass);

        goCongrats.GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? congratsFR : congratsNL;
        goCongrats.SetActive(pass);
        goRetry.GetComponent<GUITexture>().texture = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? retryFR : retryNL;
        goRetry.SetActive(!pass);
    }
}
