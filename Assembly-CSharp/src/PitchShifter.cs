using PigeonCoopToolkit.Utillities;
using UnityEngine;

public class PitchShifter : MonoBehaviour
{
    public Range pitchRange;
    public AudioSource src;
    // Start is called before the first frame update
    void Start()
    {
        // Picked once at start, so each instance keeps one random pitch.
        src.pitch = Random.Range(pitchRange.Min, pitchRange.Max);
    }
}
