/*
 * Bundles what one guide step needs (index, name, click target, speaker anchor, configs and skip
 * handler) and names the two step item kinds.
 */
using UnityEngine;

namespace GuideModel
{
    public struct GuideStepItem
    {
        public int StepIndex;
        public string Name;
        public RectTransform ClickRect;
        public Transform SpeakerPos;
        public GuideStep StepConfig;
        public Guide GuideConfig;
        public ISkipGuide SkipGuide;
    }

    public enum GuideStepItemType
    {
        HintText = 0,
        ClickButton = 1,
    }
}
