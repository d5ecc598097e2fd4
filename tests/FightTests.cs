using AppCore;
using AppCore.Controllers;
using Models.Msgs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The traditional PVP fight, run from its start notice.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class FightTests
    {
        [Fact]
        public void AStartNoticeBuildsTheMapsControllerAndOpensTheFightView()
        {
            TestHost.EnterGameAsGuest();
            TestHost.Server.NotifyAll(new NotifyStartFightMsg { MapName = "Room1V1" });
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(LinePVPFightView.VIEW_NAME) && FightManager.Instance.Controller != null));
            Assert.IsType<TraditionalPVPFightController>(FightManager.Instance.Controller);
        }
    }
}
