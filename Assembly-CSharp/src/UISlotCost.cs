/*
 * Shows one package's draw price and currency icon, refreshed by UISlotCardView.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UISlotCost : MonoBehaviour
{
    public CurrencyIcon m_CT;
    public Text m_labCount;

    public void Refresh(PropsPackageDrawing PPD)
    {
        m_CT.SetType(PPD.CurrencyType);
        m_labCount.text = PPD.Price.ToString();
    }
    
}
