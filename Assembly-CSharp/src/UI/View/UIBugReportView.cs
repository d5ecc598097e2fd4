/*
 * Collects a free-text bug report with a category chosen by toggles and sends it through
 * PlayerController.Complain with target id 0. An immediate nonzero result is shown as an error. A
 * zero result shows a waiting indicator until the OnComplain event arrives, and that handler is
 * subscribed only while the view is open. A successful answer clears the text, closes the view and
 * thanks the user.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

namespace UI.View
{
    public class UIBugReportView : UIBaseView
    {
        public const string VIEW_NAME = "UIBugReportView";

        [SerializeField] private InputField inputField;

        [SerializeField] private Toggle network;
        [SerializeField] private Toggle match;
        [SerializeField] private Toggle map;
        [SerializeField] private Toggle settle;
        [SerializeField] private Toggle other;

        /// <summary>
        /// Stays Other until a category toggle is switched on.
        /// </summary>
        private ComplainReason reason = ComplainReason.Other;

        public void OnClickCommit()
        {
            // Empty text is ignored without any hint, so nothing is sent.
            if (string.IsNullOrEmpty(inputField.text)) {
                return;
            }

            var ret = PlayerController.Instance.Complain(0, reason, inputField.text);
            HintUtility.ShowHintAtErrorCode(ret);
            if (ret == 0) {
                Waiting.Show();
            }
        }

        public void OnClickCancel()
        {
            inputField.text = null;
            Close();
        }

        protected override void DoInit()
        {
            base.DoInit();
            // Each toggle sets its own reason; the off events are ignored in SetReason, so the
            // toggle that was switched on last decides the reason.
            network.onValueChanged.AddListener((isOn) => { SetReason(isOn, ComplainReason.NetworkReconnect); });
            match.onValueChanged.AddListener((isOn) => { SetReason(isOn, ComplainReason.FightMatch); });
            map.onValueChanged.AddListener((isOn) => { SetReason(isOn, ComplainReason.Map); });
            settle.onValueChanged.AddListener((isOn) => { SetReason(isOn, ComplainReason.Settle); });
            other.onValueChanged.AddListener((isOn) => { SetReason(isOn, ComplainReason.Other); });
        }

        protected override void DoOpenStart()
        {
            base.DoOpenStart();
            PlayerController.Instance.OnComplain += OnComplain;
        }

        protected override void DoCloseStart()
        {
            PlayerController.Instance.OnComplain -= OnComplain;
            base.DoCloseStart();
        }

        /// <summary>
        /// Hides the waiting indicator for any result code, but clears the input and closes only on
        /// 0, so a failed report keeps the text for another try.
        /// </summary>
        private void OnComplain(PlayerController arg1, int Code, ComplainReason reason, int targetId)
        {
            Waiting.Hide();

            HintUtility.ShowHintAtErrorCode(Code);

            if (Code == 0) {
                inputField.text = string.Empty;
                Close();
                HintUtility.ShowHint(Language.ThankYouForReport);
            }
        }

        private void SetReason(bool isOn, ComplainReason reason)
        {
            // Only a toggle switching on changes the reason; switching off leaves the last one
            // chosen.
            if (!isOn) {
                return;
            }

            this.reason = reason;
        }
    }
}
