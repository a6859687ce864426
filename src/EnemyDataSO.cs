/*
 * Enemy stats asset: name, damage, heat added when it attacks, heat removed when it dies,
 * experience given, and its desires.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EnemyData", menuName = "Kitchen/Data/Enemy", order = 1)]
public class EnemyDataSO : ScriptableObject
{
    [field:SerializeField] public string Name { get; private set; }
    [field:SerializeField] public float Damage { get; private set; }
    [field:SerializeField] public float HeatToAddOnAttack { get; private set; }
    [field:SerializeField] public float HeatToRemoveOnDeath { get; private set; }
    [field:SerializeField] public int Experience { get; private set; }
    [SerializeField] private EnemyDesires desires;
    
    /// <summary>
    /// Each read builds a new EnemyDesires from desires.Get() instead of handing out the serialized
    /// field.
    /// </summary>
    public EnemyDesires Desires => new EnemyDesires(desires.Get());
}
