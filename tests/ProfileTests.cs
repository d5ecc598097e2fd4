using AppCore;
using Models;
using Xunit;

namespace Tests
{
    [Collection(ClientCollection.Name)]
    public class ProfileTests
    {
        private static T Show<T>(string viewName) where T : UIBaseView
        {
            return (T)UIViewManager.ShowView(viewName);
        }

        /// <summary>
        /// What the editor wires into a view's prefab and the text prefab cannot say (arrays, child toggles).
        /// </summary>
        private static T Prefab<T>(string path) where T : UIBaseView
        {
            return AppCore.Common.ResourcePool.LoadResource<UnityEngine.GameObject>(path).GetComponent<T>();
        }

        private static UnityEngine.UI.Toggle NewToggle()
        {
            return new UnityEngine.GameObject("Toggle").AddComponent<UnityEngine.UI.Toggle>();
        }

        private static void Confirm()
        {
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(ConfirmDialogView.VIEW_NAME)));
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
        }

        [Fact]
        public void ModifyingTheInfoChangesNicknameSignatureSexAndAge()
        {
            var me = TestHost.EnterGameAsGuest();
            var prefab = Prefab<UIModifyPlayerInfoView>("Views/PlayerSpace/UIModifyPlayerInfoView");
            if (prefab.m_togsSex.Length == 0)
                prefab.m_togsSex = new[] { NewToggle(), NewToggle() };
            var view = Show<UIModifyPlayerInfoView>(UIModifyPlayerInfoView.VIEW_NAME);
            var name = "New" + me.UserId;
            view.m_edtNickname.text = name;
            if (me.FreeModifyTimesOfNickName == 0 && me.Diamond < 50)
            {
                view.OnClickModifyNickname();
                Confirm();
                Assert.True(TestHost.Pump(() => HintUtility.LastHint == ErrorCode.ToString(Server.ServerErrorCode.NotEnoughDiamond)));
                TestHost.Server.GiveDiamonds(me.UserId, 50);
                Assert.True(TestHost.Pump(() => me.Diamond >= 50));
            }
            var diamond = me.Diamond;
            view.OnClickModifyNickname();
            Confirm();
            Assert.True(TestHost.Pump(() => me.NickName == name));
            Assert.Equal(diamond - 50, me.Diamond);

            view.OnSexMaleChange(true);
            view.OnAgeChange(19);
            Assert.True(TestHost.Pump(() => me.Sex == Sex.Male && me.Age == 20));

            view.m_edtNickname.text = "the badword king";
            view.OnClickModifyNickname();
            Confirm();
            Assert.Equal(ErrorCode.ToString(ErrorCode.NickNameExists), HintUtility.LastHint);
            view.Close();

            var home = Show<UIPlayerSpaceView>(UIPlayerSpaceView.VIEW_NAME);
            home.QueryInfo(me.UserId);
            home.m_InfoHome.OnEndEditMemo("hello there");
            Assert.True(TestHost.Pump(() => me.Signature == "hello there"));
            home.m_InfoHome.OnEndEditMemo(new string('x', 31));
            Assert.Equal(Language.MemoTooLong, HintUtility.LastHint);
            home.Close();
        }
    }
}
