/*
 * Shows the result of a cleared single-player level: stars appear one by one, dropped awards are
 * added to a scroll list from an object pool, and a win sound plays on open. RefreshData also
 * records the next level so the next-level button can open its award preview, and runs the unlock
 * check either at once or after the level's ending story closes. Award items go back to the pool
 * when the view finishes closing.
 */
namespace AppCore
{
    using global::Common;
    using Models;
    using Models.Msgs;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    
    public class UIPVEPassLevelV2View : BasePveFightResultView
    {
        public const string VIWE_NAME = "UIPVEPassLevelV2View";

        [SerializeField]
        private GameObject[] _stars;

        [SerializeField]
        private ScrollRect _awardList;

        [SerializeField]
        private string _awardItemResPath;

        [SerializeField]
        private AudioClip winSound;

        /// <summary>
        /// Map name of the level after this one; null when there is none, which OnClickNextLevel
        /// reads as all levels passed.
        /// </summary>
        private string _nextLevelMapName;

        public void RefreshData(PVELevel level, NotifyPVEModeSettleMsg msg)
        {
            if (level.AbsoluteNext == null)
            {
                _nextLevelMapName = null;
            }
            else
            {
                _nextLevelMapName = level.AbsoluteNext.MapName;
            }
            
            foreach (var item in this._stars)
            {
                item.SetActive(false);
            }
            // Every star is hidden first, so the coroutine reveals exactly msg.Stars of them, 0.8
            // s apart; msg.Stars must not exceed the number of star objects.
            StartCoroutine(this.AddStars(this._stars, msg.Stars));

            if (msg.AwardDrops != null)
            {
                StartCoroutine(this.AddAward(msg.AwardDrops));
            }
            
            if (string.IsNullOrEmpty(level.EndStoryLineName))
            {
                Singleton<SubSystemUnlockController>.Instance.Check();
            }
            else
            {
                // The unlock check waits until the story view has closed; Check then removes
                // itself, so it runs once.
                var view = UIViewManager.ShowView("UIStoryLineView");
                view.CustomAction(level.EndStoryLineName);
                view.OnCloseComplete += Check;
            }
        }

        private void Check(UIBaseView view)
        {
            Singleton<SubSystemUnlockController>.Instance.Check();
            view.OnCloseComplete -= Check;
        }

        private IEnumerator AddStars(GameObject[] stars, int count)
        {
            WaitForSeconds wait = new WaitForSeconds(0.8f);
            for (int i = 0; i < count; i++)
            {
                stars[i].SetActive(true);
                yield return wait;
            }
        }

        private IEnumerator AddAward(List<DropResult> Awards)
        {
            WaitForSeconds Wait = new WaitForSeconds(0.5f);
            foreach (var item in Awards)
            {
                GameObject go = AppCore.Common.GameObjectPool.Allocate(this._awardItemResPath);
                UIPveDropAwardItem itemObj = go.GetComponent<UIPveDropAwardItem>();
                go.transform.SetParent(this._awardList.content);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                itemObj.Refresh(item);
                yield return Wait;
            }
        }

        protected override void DoOpenComplete()
        {
            base.DoOpenComplete();
            UISound.GetInstance().PlayOneShot(this.winSound);
        }
        protected override void DoCloseComplete()
        {
            // Freeing child 0 over and over relies on Free detaching the item from the list
            // content; each pooled award is returned before the base close completes.
            while (_awardList.content.childCount > 0)
            {
                AppCore.Common.GameObjectPool.Free(_awardList.content.GetChild(0).gameObject);
            }
            base.DoCloseComplete();
        }

        public void OnClickNextLevel()
        {
            if (string.IsNullOrEmpty(_nextLevelMapName))
            {
                HintUtility.ShowHintAtLanguage(global::Language.PassAllPVELevels);
                return;
            }

            var level = Singleton<MapManager>.Instance.GetMapByName(_nextLevelMapName).PVELevel;
            UIViewManager.ShowView("UIPveLevelAwardPreviewView").CustomAction(level);

            Close();                
        }

        public void OnClickShare()
        {
            UICropScreenView.ShowCropScreenView(global::Language.ShareContent);
        }

    }
}
