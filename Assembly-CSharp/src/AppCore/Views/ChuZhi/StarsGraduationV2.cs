/*
 * Shows a single-player level's remaining time as a number and a slider with three star markers.
 * Reset places each marker at its star score divided by the full duration, so with a 60000 ms
 * level and Star2Score 30000 star two sits at the middle, then lights all stars and shows the full
 * time.
 */
namespace AppCore.Views.ChuZhi
{
    using UnityEngine;
    using UnityEngine.Serialization;
    using UnityEngine.UI;
    using Models;
    
    public class StarsGraduationV2 : MonoBehaviour
    {
        [SerializeField]
        private StarEvaluation star1;
        [SerializeField]
        private StarEvaluation star2;
        [SerializeField]
        private StarEvaluation star3;
        [SerializeField]
        private Text remainTime;
        [SerializeField]
        private Slider timeSlider;

        private PVELevel levelConfig;

        public void Reset(Map map)
        {
            var levelConfig = this.levelConfig = map.PVELevel;
            var totalDuration = levelConfig.ChuZhiDurationMs * 1.0f;
            star1.SetHorizontalPosition(levelConfig.Star1Score / totalDuration);
            star2.SetHorizontalPosition(levelConfig.Star2Score / totalDuration);
            star3.SetHorizontalPosition(levelConfig.Star3Score / totalDuration);

            this.timeSlider.minValue = 0;
            this.timeSlider.maxValue = totalDuration;

            star1.SetLight();
            star2.SetLight();
            star3.SetLight();
            remainTime.text = string.Empty;

            UpdateRemainTime(levelConfig.ChuZhiDurationMs);
        }

        /// <summary>
        /// Reset must run first, since it stores the level config read here. Stars only go dark in
        /// this method and nothing relights them until Reset: time below Star1Score darkens all
        /// three, below Star2Score stars two and three, below Star3Score star three only.
        /// </summary>
        public void UpdateRemainTime(long time)
        {
            remainTime.text = Mathf.RoundToInt(time / 1000f).ToString();
            timeSlider.value = time;

            if (time < levelConfig.Star1Score)
            {
                star1.SetDark();
                star2.SetDark();
                star3.SetDark();
            }
            else if (time < levelConfig.Star2Score)
            {
                star2.SetDark();
                star3.SetDark();
            }
            else if (time < levelConfig.Star3Score)
            {
                star3.SetDark();
            }
        }
    }
}
