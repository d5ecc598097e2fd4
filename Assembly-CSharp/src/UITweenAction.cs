/*
 * Declares a tween completion delegate and start and complete callbacks, each given a bool.
 */
using UnityEngine;

/// <summary>
/// Tween完成事件
/// </summary>
public delegate void TweenedAction();

public interface ITweenedStart
{
    void OnStartPlay(bool value);
}

public interface ITweeComplete
{
    void OnCompletePlay(bool value);
}
