/*
 * Shows one cumulative sign-in reward box and lets the player claim it. Refresh reads whether the
 * award at this index was taken and how many days the player has signed in, then picks the
 * matching sprites. It enables the claim effect only for an award that is reached and not yet
 * taken, and places the box on a slider at Days divided by the maximum days. Clicking a claimable
 * box asks SignedinManager to take it; clicking a box that is not yet reached previews its awards.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;
using AppCore;

public class UISignedinBox : MonoBehaviour
{
    public Sprite[] m_Sprites;
    public Image m_imgIcon;
    public Text m_labCount;
    public GameObject m_Effect;
    public Button m_btnTake;
    public Image m_imgBing;
    public Sprite[] m_sprsBing;

    private AccSignedinAward m_Award;
    private bool m_bTaked;
    private int m_Index;
    private bool m_bCanTake;
    public void Refresh(AccSignedinAward Award, int Index)
    {
        Player player = PlayerManager.Instance.MyPlayer;

        m_Award = Award;
        m_Index = Index;
        m_bTaked = player.GetAccSignedinAwardState(m_Index);
        m_bCanTake = false;
        m_labCount.text = Award.Days.ToString();
        if (m_bTaked)
        {
            // m_Sprites uses index 0 for a taken award and 1 for an untaken one; m_sprsBing uses 0
            // for not yet reached and 1 for reached.
            m_imgIcon.sprite = m_Sprites[0];
        }
        else
        {
            m_imgIcon.sprite = m_Sprites[1];
        }
        if (player.SignedinDays < Award.Days)
        {
            m_imgBing.sprite = m_sprsBing[0];
        }
        else
        {
            m_imgBing.sprite = m_sprsBing[1];
        }
        if (m_bTaked)
        {
            m_btnTake.interactable = false;
            Misc.SetActive(m_Effect, false);
        }
        else
        {
            // Claimable once signed-in days reach the award's days. For example, 7 days signed in
            // against a 10-day award leaves it unclaimable.
            m_bCanTake = player.SignedinDays >= m_Award.Days;
            m_btnTake.interactable = true;
            Misc.SetActive(m_Effect, m_bCanTake);
        }
        this.GetComponent<UISilderHandle>().SetValue(GetProcess());

    }

    public float GetProcess()
    {
        // Float division gives the slider position; for example, Days 15 with MaxDays 30 gives
        // 0.5.
        return (float)m_Award.Days / SignedinManager.Instance.MaxDays;
    }

    public void OnClick()
    {
        if (m_bTaked == false)
        {
            if (m_bCanTake == true)
            {
                int code = SignedinManager.Instance.TakeAccAward( m_Index );
                HintUtility.ShowHintAtErrorCode(code);
                if (code == 0)
                    Waiting.Show();
            }
            else
            {
                UIAwardView.ShowAwardView(m_Award.Awards, Language.AwardPreview);
            }
        }
    }
}
