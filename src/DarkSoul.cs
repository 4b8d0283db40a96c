/*
 * Pushes a Rigidbody along its facing at a set speed, aims it once at a target, and hides itself
 * after an interaction.
 */
using UnityEngine;

public class DarkSoul : Interactible
{
    [SerializeField] private Transform target;
    [SerializeField] private float speed;
    private Rigidbody rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Initialize()
    {
        // Aims only once, so the heading stays fixed even if the target moves.
        transform.LookAt(target);
    }

    private void FixedUpdate()
    {
        // Velocity is reset every physics step, so collisions cannot change its course for long.
        rb.velocity = transform.forward * speed;
    }

    public override void Interact()
    {
        base.Interact();
        gameObject.SetActive(false);
    }
}
