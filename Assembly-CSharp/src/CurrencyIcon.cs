/*
 * Provides currency display helpers and shows one currency's icon. The static helpers format a
 * price and look up a currency's localized name. SetType picks a sprite by the enum's integer
 * value, and Start applies the type set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;

public class CurrencyIcon : MonoBehaviour
{
    public Sprite[] m_Sprites;
    public Image m_imgIcon;

    public CurrencyType m_CT;

    public static string GetPrice(Models.CurrencyType CT, int Price)
    {
        if (CT == Models.CurrencyType.Money)
        {
            // Money prices are held in hundredths, so 1999 is shown as "19.99". Every other
            // currency is shown as a plain integer.
            return (Price / 100f).ToString("F2");
        }
        return Price.ToString();
    }

    public static string GetText(CurrencyType CT)
    {
        // Currency types without a case below return this empty string.
        string sText = "";
        switch (CT)
        {
            case CurrencyType.PassCoin:
                sText = Language.PointCurrency;
                break;
            case CurrencyType.Diamond:
                sText = Language.Diamond;
                break;
            case CurrencyType.Coin:
                sText = Language.Coin;
                break;
            case CurrencyType.Money:
                sText = Language.Money;
                break;
            case CurrencyType.ContestCoin:
                sText = Language.ContestCoin;
                break;
        }

        return sText;
    }


    void Start()
    {
        // m_Sprites must follow CurrencyType's integer order; a type with no sprite keeps the image's.
        SetType(m_CT);
    }

    public void SetType(CurrencyType CT)
    {
        m_CT = CT;
        if ((int)m_CT < m_Sprites.Length)
            m_imgIcon.sprite = m_Sprites[(int)m_CT];
    }
}
