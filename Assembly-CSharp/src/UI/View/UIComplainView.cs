/*
 * Sends a complaint about the player in m_UserId, with the reason taken from the index of the
 * checked toggle. The toggle order must therefore match the ComplainReason values, and index 0 is
 * used when no toggle is on. A remark set through SetPlayerInvisibleRemark is prefixed to the text
 * with a semicolon; for example, remark "r" and text "abc" are sent as "r;abc". Closing resets
 * both the remark and the text. The view closes only after the OnComplain event reports code 0.
 */
using AppCore;
using AppCore.Controllers;
using Models;
using Common;
using UnityEngine.UI;

namespace UI.View {
    public class UIComplainView : UIBaseView
    {
        public const string VIEW_NAME = "UIComplainView";

        public InputField m_edtText;
        public Toggle[] m_Toggles;
        public int      m_UserId;

        string playerInvisibleRemark;

        protected override void DoOpenStart()
        {
            PlayerController.Instance.OnComplain += OnComplain;
            base.DoOpenStart();
        }

        protected override void DoCloseStart()
        {
            playerInvisibleRemark = string.Empty;
            m_edtText.text = string.Empty;
            PlayerController.Instance.OnComplain -= OnComplain;
            base.DoCloseStart();
        }

        public void SetPlayerInvisibleRemark(string remark)
        {
            playerInvisibleRemark = remark;
        }

        public void OnClickSumit()
        {
            int selectIndex = 0;

            // The loop keeps the last toggle that is on, so if several are on, the highest index
            // wins.
            for (int i = 0; i < m_Toggles.Length; i++)
            {
                if (m_Toggles[i].isOn)
                {
                    selectIndex = i;
                }
            }
            string text = m_edtText.text;
            if (string.IsNullOrEmpty(playerInvisibleRemark) == false)
            {
                text = string.Format("{0};{1}", playerInvisibleRemark, text);
            }
            int ret = PlayerController.Instance.Complain(m_UserId, (ComplainReason)selectIndex, text);
            HintUtility.ShowHintAtErrorCode(ret);
            if (ret == 0) {
                Waiting.Show();
            }
        }

        /// <summary>
        /// The waiting indicator is hidden and a hint is shown for every code, but the view closes
        /// only on success and keeps the text otherwise.
        /// </summary>
        private void OnComplain(PlayerController arg1, int Code, ComplainReason reason, int targetId)
        {
            Waiting.Hide();

            HintUtility.ShowHintAtErrorCode(Code);

            if (Code == 0) {
                Close();
            }
        }
    }
}
