/*
 * Declares a picture picker that starts picking and reports either a success flag with bytes or a
 * cancel.
 */
using System;
public interface IPicturePicker
{
    event Action<bool, byte[]> OnReadIPictureBytesEvent;
    event Action OnCancelEvent;
    void PickPicture();
}
