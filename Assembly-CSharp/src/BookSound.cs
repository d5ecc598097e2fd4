using UnityEngine;

public class BookSound : MonoBehaviour
{
    public AudioSource m_AS;

    // Start is called before the first frame update
    void Start()
    {
        // Falls back to a sibling AudioSource when none is set in the inspector.
        if (m_AS == null)
            m_AS = GetComponent<AudioSource>();
    }

    public void OnFlip()
    {
        m_AS.Play();
    }
}
