/*
 * Gives an enemy an endless, slow yoyo shake and passes attack, damage and death cues to its
 * Animator as named triggers.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyAnimation : MonoBehaviour
{
    [SerializeField] private Animator animator;
    
    private void Start()
    {
        transform.DOShakePosition(50f, 0.05f, 1, 90f, false, false, ShakeRandomnessMode.Harmonic).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    public void Attack()
    {
        animator.SetTrigger("Attack");
    }

    public void Damaged()
    {
        animator.SetTrigger("Damaged");
    }

    public void Death()
    {
        animator.SetTrigger("Death");
    }
}
