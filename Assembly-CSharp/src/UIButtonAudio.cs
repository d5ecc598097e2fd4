/*
 * Plays a sound on pointer enter and click. If the object has its own AudioSource, that source
 * plays once at CustomConfig.SoundVolume; otherwise the shared UISound plays its enter or click
 * sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonAudio : MonoBehaviour , IPointerClickHandler , IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
        {
            source.volume = (float)CustomConfig.SoundVolume;
            // Loop is forced off, so a source set to loop still plays only once per event.
            source.loop = false;
            source.Play();
        }
        else
        {
            UISound.GetInstance().ButtonMouseEnter();
        }

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
        {
            source.volume = (float)CustomConfig.SoundVolume;
            source.loop = false;
            source.Play();
        }
        else
        {
            UISound.GetInstance().ButtonClick();
        }

    }

}
