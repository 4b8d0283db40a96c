using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The skull on top of the tower. It carries BaseManager's center as it rises.
/// </summary>
public class Skull : MonoBehaviour {
    [SerializeField]
    Animator animator;
    [SerializeField]
    float step;
    [SerializeField]
    float upTime = 1f;
    [SerializeField]
    UnityEvent OnDeath;

    /// <summary>
    /// Rises by obtained steps, one step being the tower's separation.
    /// </summary>
    public void GoUp(int obtained)
    {
        StartCoroutine(GoUpCoroutine(obtained * step));
    }

    IEnumerator GoUpCoroutine(float distance)
    {
        float amount = distance * Time.deltaTime / upTime;
        float elapsed = 0f;

        while (elapsed < distance)
        {
            float move = Mathf.Min(amount, distance - elapsed);
            elapsed += move;
            transform.position += Vector3.up * move;
            yield return null;
        }
    }

    /// <summary>
    /// Raises the player's level before OnGoalReached reads it for the next goal.
    /// </summary>
    public void LevelUp()
    {
        animator.SetTrigger("LevelUp");
        BaseManager.Instance.playerInfo.LevelUp();
    }

    public void GetDamage()
    {
        animator.SetTrigger("Damage");

        if (BaseManager.Instance.playerInfo.lives <= 0)
            OnDeath.Invoke();
    }
}
