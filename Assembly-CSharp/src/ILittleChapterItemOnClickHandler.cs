/*
 * Declares the callback for a clicked little chapter item, with a flag for whether it was chosen.
 */
using UnityEngine;

public interface ILittleChapterItemOnClickHandler
{
    void OnClick(UILittleChapterItem item, bool onChosen);
}
