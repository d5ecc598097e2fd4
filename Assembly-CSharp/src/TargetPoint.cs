/*
 * A single scene-wide marker: Show moves it to a position, restarts its animation and particles,
 * and keeps it active for m_LiveTime seconds before Update hides it.
 */
using UnityEngine;
using DG.Tweening;

public class TargetPoint :MonoBehaviour {
    public ParticleSystem m_PS;
    public GameObject m_Point;
    public static TargetPoint Instance;
    public float m_LiveTime;
    float m_Delta;
    void Awake()
    {
        Instance = this;
    }

    public static void Show( Vector3 Pos )
    {
        // Deactivating before activating re-runs activation even when the marker is already shown.
        Misc.SetActive(Instance.gameObject, false);
        Misc.SetActive(Instance.gameObject, true);
        Instance.m_Delta = Instance.m_LiveTime;
        Instance.transform.position = Pos;
        Misc.CrossFadeAnimation( Instance.m_Point, "Take 001");
        Instance.m_PS.Play();
    }

    void Start()
    {
        
    }
	void Update () {
	    if(m_Delta > 0)
        {
            m_Delta -= Time.deltaTime;
            return;
        }
        Misc.SetActive( Instance.gameObject,false);
	}
}
