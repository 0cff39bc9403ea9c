/*
 * Loops the attached clip with a volume proportional to the train's speed, reaching full volume at
 * 60 km/h.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SonRoulage : MonoBehaviour
{
    private AudioSource m_AudioSource;

    void Start()
    {
        m_AudioSource = GetComponent<AudioSource>();
        m_AudioSource.loop = true;
        m_AudioSource.Play();
    }

    void Update()
    {
        m_AudioSource.volume = Mathf.Clamp01(TrainDS.Train.Instance.VitKM / 60f);
    }
}
