/*
 * Removes a defeated boss. PrettyDestroy disables its child box colliders, awards the defeat
 * score, shows a message at its position, plays the kill animation, stops BossMovement and
 * destroys the object two seconds later.
 */
using System.Collections;
using UnityEngine;

public class Boss : MonoBehaviour
{
    private BoxCollider2D[] colls;
    private Animator animator;

    private void Start()
    {
        colls = gameObject.GetComponentsInChildren<BoxCollider2D>();
        animator = gameObject.GetComponentInChildren<Animator>();
    }

    public void PrettyDestroy()
    {
        foreach (var c in colls)
        {
            c.enabled = false;
        }
        
        Score.Instance.AddScoreBossDefeat();
        GUIMessageManager.Instance.ShowBossDefeatMessage(transform.position);
        animator.Play("BossKill1");
        gameObject.GetComponent<BossMovement>().enabled = false;
        StartCoroutine(DestroyAfterSeconds(2f));
    }

    private IEnumerator DestroyAfterSeconds(float seconds)
    {
        yield return new  WaitForSeconds(seconds);
        Destroy(gameObject);
    }
}
