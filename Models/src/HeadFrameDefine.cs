/*
 * Describes a head frame record loaded from HeadFrameDefines.json, with its icon, type, VIP and
 * like-count requirements and text on how to obtain it.
 */
using System;
using Common;
using MessagePack;

namespace Models
{
    [DefineAttribute("HeadFrameDefines.json")]
    public class HeadFrameDefine : Define
    {
        public string Icon { get; set; }
        public HeadFrameType Type { get; set; }
        public int VipLevel { get; set; }
        public bool IsVipFamilyOwner { get; set; }
        public int LikeCount { get; set; }
        public string ObtainingDescription { get; set; }
    }
}
