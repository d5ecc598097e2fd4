/*
 * Fire callbacks each receive a list of long cell ids, plus the targeted cell id or player id
 * where one applies.
 */
using System.Collections.Generic;

namespace AppCore.PropsSkills
{
    public interface ISkillOnFire
    {
        void OnFire(List<long> cells);
    }
    
    public interface ISkillOnFireToCell
    {
        void OnFire(in long cellId, List<long> cells);
    }
    
    /// <summary>
    /// Same signature as ISkillOnFire, so one public OnFire implements both unless implemented
    /// explicitly.
    /// </summary>
    public interface ISkillOnFireToCells
    {
        void OnFire(List<long> cells);
    }
    
    public interface ISkillOnFireToPlayer
    {
        void OnFire(int targetPlayerId, List<long> cells);
    }
}
