using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a text into its label a few characters a second. OnFishEvent is raised when a line is
/// finished, typed out or skipped; Stop ends a line without it.
/// </summary>
public class WriterEffect : MonoBehaviour
{
    public event Action OnFishEvent;

    [SerializeField]
    private Text _text;
    [SerializeField]
    private float _charsPerSecond = 20f;

    private string _content = string.Empty;
    private float _elapsed;

    public bool Finished { get; private set; } = true;

    public void StartEffect(string content)
    {
        _content = content ?? string.Empty;
        _elapsed = 0f;
        _text.text = string.Empty;
        Finished = false;
    }

    public void SkipEffect()
    {
        if (Finished)
        {
            return;
        }
        _text.text = _content;
        Finished = true;
        OnFishEvent?.Invoke();
    }

    public void Stop()
    {
        Finished = true;
    }

    private void Update()
    {
        if (Finished)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        var count = Mathf.Min(_content.Length, (int)(_elapsed * _charsPerSecond));
        _text.text = _content.Substring(0, count);
        if (count >= _content.Length)
        {
            SkipEffect();
        }
    }
}
