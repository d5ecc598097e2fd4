/*
 * Fills this transform with one pooled target item for each entry in the PVE context's target
 * completion map, and frees them again on UnInit.
 */
using Common;
using Models;
using AppCore;
using AppCore.Controllers;
using AppCore.Utility;
using UnityEngine;

public class PveLevelTargetsController : MonoBehaviour
{
    [SerializeField] private string _itemResPath;

    /// <summary>
    /// 初始化, 显示当前待消除的方块数量
    /// </summary>
    public void Init(IFightController fightController)
    {
        // Each item is parented here with unit scale and zero local position, so the parent's
        // layout places it.
        foreach (var (_, completion) in ((PVEFightContext)fightController.MyContext).TargetCellsCompleteCount)
        {
            var go = AppCore.Common.GameObjectPool.Allocate(_itemResPath);
            var item = go.GetComponent<PveLevelTargetItem>();
            item.Init(fightController.MyContext, completion);
            item.transform.SetParent(this.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 反初始化
    /// </summary>
    public void UnInit(IFightController fightController)
    {
        // Always takes child 0, so the loop ends only as Free detaches each child from this
        // transform.
        while (transform.childCount > 0)
        {
            var child = transform.GetChild(0);
            // Each item unsubscribes from its target before its object goes back to the pool.
            child.GetComponent<PveLevelTargetItem>().UnInit(fightController.MyContext);
            AppCore.Common.GameObjectPool.Free(child.gameObject);
        }
    }
}
