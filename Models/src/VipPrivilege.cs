/*
 * One VIP privilege: its type, title, level, fight bonus and the view plus parameter to jump to.
 */
using Common;
using System;

namespace Models
{
    public class VipPrivilege
    {
        public VipPrivilegeType Type { get; set; }
        public string Title { get; set; }
        public int Level { get; set; }
        public int FightAddition { get; set; }
        public string JumpView { get; set; }
        public string JumpParam { get; set; }
    }
}
