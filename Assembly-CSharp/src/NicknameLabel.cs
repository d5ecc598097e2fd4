/*
 * Keeps a label in step with the local player's nickname. The listener is attached once in Awake,
 * and observation runs only between OnEnable and OnDisable.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class NicknameLabel : MonoBehaviour
{
    [SerializeField]
    private Text _nicknameLabel;
    [SerializeField]
    private StringObserver _nickname;
    void Awake()
    {
        _nickname.Events.AddListener((string name) =>
        {
            _nicknameLabel.text = name;
        });
    }
    void OnEnable()
    {
        _nickname.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }
    void OnDisable()
    {
        _nickname.StopObserve();
    }
}
