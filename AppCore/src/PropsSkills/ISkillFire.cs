/*
 * Fire interfaces differ only by target: none, one cell id by read-only reference, entity id
 * pairs, or a player id; each returns int.
 */
using System.Collections.Generic;

namespace AppCore.PropsSkills
{
    public interface ISkillFire
    {
        int Fire();
    }
    
    public interface ISkillFireToCell
    {
        int Fire(in long cellId);
    }
    
    public interface ISkillFireToCells
    {
        int Fire(List<Models.EntityIdPair> pairs);
    }
    
    public interface ISkillFireToPlayer
    {
        int Fire(int targetPlayerId);
    }
}
