/*
 * Contract exposing a list of SkillTree.Node entries as PerkStates.
 */
using System.Collections.Generic;

public interface ISkillTreeStatesGetter
{
    List<SkillTree.Node> PerkStates { get; }
}
