/*
 * Shows the train's total energy as an integer and slides a bar along x by DeltaPower(1f),
 * refreshing every 30 frames; the font size is recomputed every frame so it scales with screen
 * height.
 */
using UnityEngine;

public class Consommation : MonoBehaviour
{
    public GameObject powerInfo;
    public GameObject bar;

    public float minPos = 0.695f;
    public float maxPos = 0.9f;

    private float consommation;

    private const float MAX_CONSOMMATION = 0.5f;

    private Vector3 currentPos = Vector3.zero;

	void Awake() {
		// 21 points at 390 px of screen height; 780 px gives 42.
		powerInfo.GetComponent<GUIText>().fontSize = (int)((Screen.height / 390f) * 21f);
	}

    void Update()
    {
		powerInfo.GetComponent<GUIText>().fontSize = (int)((Screen.height / 390f) * 21f);
		if (Time.frameCount % 30 == 0)
		{
			consommation = TrainDS.Train.Instance.DeltaPower(1f);

			powerInfo.GetComponent<GUIText>().text = ((int)TrainDS.Train.Instance.TotalPower).ToString();

			currentPos = bar.transform.position;
			// Maps 0..0.5 onto minPos..maxPos: 0.25 gives 0.695 + 0.205 * 0.5 = 0.7975, and the
			// clamp handles values outside that range.
			currentPos.x = ((maxPos - minPos) * (consommation / MAX_CONSOMMATION)) + minPos;
			currentPos.x = Mathf.Clamp(currentPos.x, minPos, maxPos);
			bar.transform.position = currentPos;
		}
    }
}
