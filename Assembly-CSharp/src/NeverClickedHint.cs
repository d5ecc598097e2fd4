/*
 * Shows a hint marker until the element named by _key has been clicked once. Clicked keys are kept
 * in the ClickedNames set of the persisted player settings.
 */
using Common;
using Newtonsoft.Json;
using UnityEngine;

public class NeverClickedHint : MonoBehaviour
{
    [SerializeField]
    private string _key;
    [SerializeField]
    private GameObject _hint;

    void Start()
    {
        Check();
    }

    public void Check()
    {
        bool clicked = Singleton<PlayerSettings>.Instance.Settings.ClickedNames.Contains(_key);
        _hint.SetActive(!clicked);
    }
    public void HideHint()
    {
        _hint.SetActive(false);
    }

    public void OnClick()
    {
        _hint.SetActive(false);
        // Only the first click records the key and saves, so repeated clicks send no further
        // settings updates.
        if (!Singleton<PlayerSettings>.Instance.Settings.ClickedNames.Contains(_key))
        {
            Singleton<PlayerSettings>.Instance.Settings.ClickedNames.Add(_key);
            Singleton<PlayerSettings>.Instance.Save();
        }
    }
}
