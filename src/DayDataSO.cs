using UnityEngine;

[CreateAssetMenu(fileName = "DayData", menuName = "Kitchen/Data/Day Data")]
public class DayDataSO : ScriptableObject
{
    [field: SerializeField] public Date CurrentDay { get; private set; }
}
