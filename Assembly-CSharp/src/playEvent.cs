/*
 * Shows and hides attack and skill effect objects and plays a sound through paired On/Off methods.
 * These methods are private and take no parameters, the form Unity animation events call by name.
 * Start finds or adds an EffectSound, and every On method plays m_SoundRes through it. Objects
 * switch only when m_CanShowTrial is set, and disabling the component hides all four.
 */
using UnityEngine;
public class playEvent : MonoBehaviour 
{
    public GameObject Attack1;
    public GameObject Attack2;
    public GameObject Attack3;
    public GameObject Skill2;
    public string m_SoundRes;
    public bool m_CanShowTrial;
    private EffectSound m_EffectSound;
    void Start() 
    {
        // Searches this object and its parents first, and adds a new EffectSound here only if none
        // is found.
        m_EffectSound = this.GetComponentInParent<EffectSound>();
        if (m_EffectSound == null)
        {
            m_EffectSound = this.gameObject.AddComponent(typeof(EffectSound)) as EffectSound;
        }   
    }

    void OnDisable()
    {
        onDisable();
    }

    void onDisable() 
    {
        // Hides every effect whatever m_CanShowTrial is, so none stay visible once this component
        // is disabled.
        if (Attack1 != null) Attack1.SetActive(false);
        if (Attack2 != null) Attack2.SetActive(false);
        if (Attack3 != null) Attack3.SetActive(false);
        if (Skill2 != null) Skill2.SetActive(false);
    }
    void playAttack1On() 
    {
        if(Attack1 != null && m_CanShowTrial)
        {
            Attack1.SetActive(true);
        }

        // The sound plays even when m_CanShowTrial is false or the effect object is unset; only
        // the visual depends on them.
        if(m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playAttack1Off()
    {
        if (Attack1 != null && m_CanShowTrial)
        {
            Attack1.SetActive(false);
        }
    }

    void playAttack2On()
    {
        if(Attack2 != null && m_CanShowTrial)
        {
            Attack2.SetActive(true);
        }

        if(m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playAttack2Off()
    {
        if (Attack2 != null && m_CanShowTrial)
        {
            Attack2.SetActive(false);
        }
    }

    void playAttack3On()
    {
        if(Attack3 != null && m_CanShowTrial)
        {
            Attack3.SetActive(true);
        }

        if(m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playAttack3Off()
    {
        if (Attack3 != null && m_CanShowTrial)
        {
            Attack3.SetActive(false);
        }
    }

    void playSkill2On()
    {
        if(Skill2 != null  && m_CanShowTrial)
        {
            Skill2.SetActive(true);
        }

        if(m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playSkill2Off()
    {
        if (Skill2 != null && m_CanShowTrial)
        {
            Skill2.SetActive(false);
        }
    }
}
