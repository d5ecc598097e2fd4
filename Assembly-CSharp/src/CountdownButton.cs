/*
 * When clicked, disables its button and counts down whole seconds in its text, then restores the
 * original text and re-enables the button. The countdown runs as an async task whose faults are
 * logged through a continuation. Destroying the component requests cancellation, which the loop
 * checks after each tick.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;


[AddComponentMenu("自定义工具/倒计时按钮")]
[RequireComponent(typeof(Button))]
public class CountdownButton : MonoBehaviour
{
    [SerializeField]
    private int _time = 0;
    [SerializeField]
    private Button _buttton;
    [SerializeField]
    private Text _text;
    private string _orginalText;

    CancellationTokenSource _cancellationToken = new CancellationTokenSource();

    private void Awake()
    {
        _buttton.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        _buttton.interactable = false;
        StartCountDown(_time).ContinueWith(task => { Debug.Log(task.Exception); }, TaskContinuationOptions.OnlyOnFaulted);
    }


    private async Task StartCountDown(int time)
    {
        _orginalText = _text.text;
        _text.text = $"{time}{Language.Second}";
        do
        {
            await Task.Delay(1000);
            // With _time 3 the text shows 3, then 2 and 1 a second apart, and the original text
            // returns after the third second.
            if (--time <= 0)
                break;
            else
                _text.text = $"{time}{Language.Second}";
        }
        while (!_cancellationToken.IsCancellationRequested);

        _text.text = _orginalText;
        _buttton.interactable = true;
    }


    private void OnDestroy()
    {
        _cancellationToken.Cancel();        
    }

}
