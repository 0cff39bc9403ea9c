/*
 * Draws a debug box with the train's acceleration, speed, consumption and travel time, and Ctrl+H
 * toggles it on and off.
 */
using UnityEngine;
using TrainDS;

/// <summary>
/// Debug HUD.
/// </summary>
public class DebugHUD : MonoBehaviour
{
    private bool m_IsHUDVisible;
    private Hour m_Hour;

    private void Start()
    {
        // Hour is looked up once, and OnGUI reads its TravelTime every frame.
        m_Hour = GameObject.Find("GUI/Hour").GetComponent<Hour>();
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.H))
        {
            m_IsHUDVisible = !m_IsHUDVisible;
        }
    }

    private void OnGUI()
    {
        if (m_IsHUDVisible && Train.Instance != null)
        {
            // Air friction is subtracted only while Vit is above zero, so a stopped train shows
            // raw Acc.
            GUILayout.Box("Acceleration = " + (Train.Instance.Acc - (Train.Instance.Vit > 0 ? Train.Instance.Airfriction : 0)).ToString("0.000") + " m/s²\n"
                + "Vitesse = " + Train.Instance.Vit.ToString("0.000") + " m/s\n"
                + "Consommation = " + Train.Instance.DeltaPower(1.0f).ToString("0.000") + " kWh/s\n"
                + "Time = " + (int)(m_Hour.TravelTime / 60f) + ":" + ((int)(m_Hour.TravelTime % 60f)).ToString("00."));
        }
    }
}
