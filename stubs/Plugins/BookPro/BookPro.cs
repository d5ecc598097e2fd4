// Stand-in for the Book Page Curl Pro plug-in's BookPro: a book whose current paper (page pair) the page flips change.
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Only what the game uses: the current paper (field currentPaper and property CurrentPaper) and OnFlip, raised after
/// a flip (AutoFlip) has changed the paper; the prefab connects OnFlip to the book's panel.
/// </summary>
public class BookPro : MonoBehaviour
{
    public int currentPaper;
    public UnityEvent OnFlip = new UnityEvent();

    public int CurrentPaper
    {
        get => currentPaper;
        set => currentPaper = value < 0 ? 0 : value;
    }
}
