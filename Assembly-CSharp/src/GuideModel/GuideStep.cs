/*
 * Plain data for one guide step: its own index, two other step indices, a step type, whether other
 * UI stays clickable, a mask alpha, a delay, and the speaker, background and text to show.
 */
namespace GuideModel
{
    public class GuideStep
    {
        public int StepIndex { get; set; }
        public int LastStepIndex { get; set; }
        public int NextStepIndex { get; set; }

        public GuideStepItemType Type { get; set; }
        public bool AllowClickOtherUI { get; set; }
        public float MaskingAlpha { get; set; }
        public float DelaySecond { get; set; }
        public string Speaker { get; set; }
        public string BgpName { get; set; }
        public string Text { get; set; }
    }
}
