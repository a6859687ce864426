/// <summary>
/// Contract exposing skill tree data, perk points and level, and spending perk points.
/// </summary>
public interface ISkillTreeOwner
{
    SkillTreeDataSO Data { get; }
    int PerkPoints { get; }
    int Level { get; }
    void ExpendPerkPoints(int amount);
}
