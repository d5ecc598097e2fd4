/*
 * Fills one row of a contest fight's results list with one player's settlement: their rank, head
 * icon, sex, nickname, round score and total contest score. SetSettleData is the entry point. It
 * runs the shared setup in SetSettleBaseData and then fills the two score texts. The shared setup
 * styles the row differently for the local player, hides the like, add-friend and report buttons
 * on that player's own row, and shows badges only outside props mode. SetBtnActive works
 * separately on the buttons' parent objects.
 */
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;

namespace UI.View
{
    public class ContestFightRecordItem : FightRecordBaseItem
    {
        public const string RES_PATH = "Views/Fight/ContestFightRecordItem";
        [SerializeField] private Color selfColor;
        [SerializeField] private Color othersColor;

        [Space]
        [SerializeField] private Image isMySelf;

        [Space]
        [Tooltip("单局排名")]
        [SerializeField] private Sprite[] rankingIcons;
        [Tooltip("单局排名")]
        [SerializeField] private Image rankingImg;
        [Tooltip("单局排名")]
        [SerializeField] private Text rankingText;

        [Space]
        [SerializeField] private HeadIcon headIcon;

        [SerializeField] private PlayerSexIcon playerSex;

        [SerializeField] private Text nickname;

        [Space]
        [Tooltip("眼明手快")]
        [SerializeField] private Image evalutionFrame1;
        [Tooltip("连消高手")]
        [SerializeField] private Image evalutionFrame2;
        [Tooltip("新纪录")]
        [SerializeField] private Image evalutionFrame3;

        [Space]
        [SerializeField] private Text score;
        [SerializeField] private Text totalScore;

        /// <summary>
        /// The fightRecordId and result are handed to Init before anything else, and IsSelf is read
        /// only after that call. All three badge frames are hidden first, so a reused row never
        /// keeps a badge from an earlier player.
        /// </summary>
        private void SetSettleBaseData(Map map, long fightRecordId, LineGridRace race, in IContestSettleDetails result, in bool isWinner, in bool isMaxCombo)
        {
            Init(fightRecordId, result);

            evalutionFrame1.gameObject.SetActive(false);
            evalutionFrame2.gameObject.SetActive(false);
            evalutionFrame3.gameObject.SetActive(false);

            Color color = IsSelf ? selfColor : othersColor;
            rankingText.color = color;
            nickname.color = color;
            score.color = color;
            isMySelf.enabled = IsSelf;
            // The button itself is toggled here, while SetBtnActive toggles its parent object; a
            // button shows only when both are active.
            giveLikeBtn.gameObject.SetActive(!IsSelf);
            addFriendBtn.gameObject.SetActive(!IsSelf);
            reportCheaterBtn.gameObject.SetActive(!IsSelf);

            PlayerInfo playerInfo = result.PlayerInfo;
            nickname.text = playerInfo.NickName;
            playerSex.Sex = playerInfo.Sex;
            headIcon.Refresh(playerInfo.HeadIcon, playerInfo.HeadFrame);

            bool isPropsMode = map.IsPropsMode;
            SetRankings(result.Ranking);

            // In props mode neither badge is shown, even for the winner or the max-combo player,
            // because the frames were all switched off above.
            if (!isPropsMode) {//狂暴模式不要显示这些
                if (isWinner) {
                    evalutionFrame1.gameObject.SetActive(true);
                }
                if (isMaxCombo) {
                    evalutionFrame2.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The ranking value is used directly as the index into rankingIcons, so the array needs an
        /// entry at every index up to 3. For example, rank 2 shows rankingIcons[2] and hides the
        /// text, while rank 7 hides the image and shows "7".
        /// </summary>
        private void SetRankings(int rankings)
        {
            if (rankings <= 3) {
                rankingText.enabled = false;
                rankingImg.sprite = rankingIcons[rankings];
                rankingImg.enabled = true;
            } else {
                rankingImg.enabled = false;
                rankingText.text = rankings.ToString();
                rankingText.enabled = true;
            }
        }

        /// <summary>
        /// The result is passed as an IContestSettleDetails to the shared setup, and the
        /// contest-specific Score and ContestScore are then written to the two texts.
        /// </summary>
        public void SetSettleData(Map map, long fightRecordId, LineGridRace race, ContestSettleInfo result, bool isWinner, bool isMaxCombo)
        {
            SetSettleBaseData(map, fightRecordId, race, result, isWinner, isMaxCombo);
            score.text = result.Score.ToString();
            totalScore.text = result.ContestScore.ToString();
        }

        /// <summary>
        /// Switches the parent object of the chosen button rather than the button, so the button's
        /// own visibility set during settlement is left as it was; any other ButtonType is ignored.
        /// </summary>
        public override void SetBtnActive(ButtonType btnType, bool show)
        {
            switch (btnType) {
                case ButtonType.GiveLike:
                    giveLikeBtn.transform.parent.gameObject.SetActive(show);
                    break;
                case ButtonType.AddFriend:
                    addFriendBtn.transform.parent.gameObject.SetActive(show);
                    break;
                case ButtonType.ReportCheater:
                    reportCheaterBtn.transform.parent.gameObject.SetActive(show);
                    break;
            }
        }
    }
}
