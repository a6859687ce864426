/// <summary>
/// Creates a skill tree and sets its owner, which builds its states.
/// </summary>
public static class SkillTreeFactory
{
    public static SkillTree NewSkillTree(ISkillTreeOwner owner)
    {
        SkillTree skillTree = new SkillTree();
        skillTree.SetOwner(owner);
        return skillTree;
    }
}
