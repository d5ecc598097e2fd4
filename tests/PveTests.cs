using System.Linq;
using System.Reflection;
using AppCore;
using Common;
using Models;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PVE chapters and levels: the map and its level panel, a level's preview and its boost items.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class PveTests
    {
        private static T Field<T>(object target, string name) where T : class
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target) as T;
        }

        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static T Template<T>(string path) where T : Component
        {
            return AppCore.Common.ResourcePool.LoadResource<GameObject>(path).GetComponent<T>();
        }

        private static bool _prefabsReady;

        /// <summary>
        /// What the prefabs hold beyond their root components: the chapter view's chapter button, the
        /// chapter map's section over the chapter's three levels, the level panel's level buttons and the row prefab paths.
        /// </summary>
        private static void ReadyPrefabs()
        {
            if (_prefabsReady)
                return;
            _prefabsReady = true;
            var section = Template<UILittleChapterItem>("Views/PVE/PFBChapter1");
            SetField(section, "_maxLevelIndex", 2);
            SetField(section, "_sp", new Sprite[2]);
            Template<UIChoosePVEChapterView>("Views/PVE/UIChoosePVEChapterView").m_Items = new[] { new GameObject("chapter").AddComponent<PVEChapterItem>() };
            var map = Template<UIChoosePVEMapView>("Views/PVE/UIChoosePVEMapView");
            SetField(map._UiChoosePveLevel, "_pveMapItems", Enumerable.Range(0, 3).Select(i => new GameObject("level" + i).AddComponent<PVEMapItem>()).ToArray());
            var preview = Template<UIPveLevelAwardPreviewView>("Views/PVE/UIPveLevelAwardPreviewView");
            SetField(preview, "_dropItemResPath", "Views/PVE/PFBPVEDropItem");
            SetField(preview, "_propsItemResPath", "Views/PVE/PFBPassiveSkillPropsItem");
            var buy = Template<UIBuyPvePassivePropsView>("Views/PVE/UIBuyPvePassivePropsView");
            SetField(buy, "_goodsCategory", "PvePassiveProps");
            SetField(buy, "_goodsItemResPath", "Views/PVE/PFBPassiveSkillPropsGoodsItem");
        }

        private static void CloseViews(params string[] names)
        {
            foreach (var name in names)
                UIViewManager.HidView(name);
            Waiting.Hide();
            Assert.True(TestHost.Pump(() => names.All(n => !UIViewManager.ViewIsShow(n))));
        }

        [Fact]
        public void ALevelIsChosenOnTheMapAndItsBoostItemIsBoughtAndTakenButALockedLevelDoesNotOpen()
        {
            var player = TestHost.EnterGameAsGuest();
            ReadyPrefabs();
            var map = (UIChoosePVEMapView)UIViewManager.ShowView(UIChoosePVEMapView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => map.State == UIBaseView.ShowState.Show));
            map.OnClickChapter();
            var chapters = UnityEngine.Object.FindObjectOfType<UIChoosePVEChapterView>();
            chapters.m_Items[0].OnClick();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIChoosePVEChapterView.VIEW_NAME)));
            Assert.Equal(PVEChapterManager.Instance.Chapters[0].Title, map.m_labTitle.text);

            // The section opens the level panel with the chapter's levels; the latest level opens its preview.
            var section = map.GetComponentInChildren<UILittleChapterItem>();
            section.OnClick(true);
            var levels = Field<PVEMapItem[]>(map._UiChoosePveLevel, "_pveMapItems");
            Assert.True(map._UiChoosePveLevel.IsShowing());
            Assert.Equal("1-3", Field<UnityEngine.UI.Text>(levels[2], "_title").text);
            levels[2].OnClick();
            Assert.Equal(Language.LevelNotUnlock, HintUtility.LastHint);
            Assert.False(UIViewManager.ViewIsShow(UIPveLevelAwardPreviewView.VIEW_NAME));
            levels[0].OnClick();
            var preview = UnityEngine.Object.FindObjectOfType<UIPveLevelAwardPreviewView>();
            Assert.Equal("第一章 1-1", Field<UnityEngine.UI.Text>(preview, "_title").text);

            // With none left, the boost item opens its goods; bought, it is taken into the fight.
            var boost = Field<UnityEngine.UI.ScrollRect>(preview, "_propsList").content.GetComponentInChildren<PassiveSkillPropsItem>();
            var owned = player.GetPropsRecord("UpgradeDeckProps")?.Count ?? 0;
            if (owned == 0)
            {
                boost.OnClickUse(true);
                var buy = UnityEngine.Object.FindObjectOfType<UIBuyPvePassivePropsView>();
                Assert.True(UIViewManager.ViewIsShow(UIBuyPvePassivePropsView.VIEW_NAME));
                TestHost.Server.GrantCurrency(player.UserId, 100, 0);
                Assert.True(TestHost.Pump(() => player.Coin >= 100));
                Field<UnityEngine.UI.ScrollRect>(buy, "_goodsList").content.GetComponentInChildren<PassiveSkillPropsGoodsItem>().OnClickBuy();
                Assert.True(TestHost.Pump(() => player.GetPropsRecord("UpgradeDeckProps")?.Count > 0));
                CloseViews(UIBuyPvePassivePropsView.VIEW_NAME);
            }
            boost.OnClickUse(true);
            Assert.Equal(new[] { "UpgradeDeckProps" }, Field<System.Collections.Generic.List<string>>(preview, "_passiveSkillPropsList"));
            CloseViews(UIPveLevelAwardPreviewView.VIEW_NAME, UIChoosePVEMapView.VIEW_NAME);
        }
    }
}
