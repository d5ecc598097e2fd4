using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One blocked player in the friend view ("Views/Friend/UIBlockItem"), with its unblock button.
/// </summary>
public class UIBlockItem : MonoBehaviour
{
    [SerializeField] private HeadIcon m_HeadIcon;
    [SerializeField] private Text m_labNickName;

    public Block Block { get; private set; }

    public void SetData(Block block)
    {
        Block = block;
        m_HeadIcon.Refresh(block.Info?.HeadIcon, block.Info?.HeadFrame);
        m_labNickName.text = block.Info?.NickName;
    }

    /// <summary>
    /// The view hides the waiting overlay when the answer comes.
    /// </summary>
    public void OnClickRemove()
    {
        var error = BlockManager.Instance.RemoveBlock(Block.BlockId);
        HintUtility.ShowHintAtErrorCode(error);
        if (error == ErrorCode.Success)
            Waiting.Show();
    }
}
