/*
 * Moves a soul at constant velocity toward a target, showing a random soul sprite and gesture, and
 * scores it when a matching gesture is given while the session color index is unchanged.
 * Initialize must follow Awake, since it uses the Rigidbody fetched there. FixedUpdate then
 * reapplies the velocity each physics step. Die clears the direction to halt it, and OnDieFinished
 * hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightSoul : MonoBehaviour {

    BaseGenerator generator;
    [SerializeField] protected string type;
    [SerializeField] int value;
    [SerializeField] protected float speed;
    [SerializeField] string damageTag;

    [SerializeField] protected SpriteRenderer gestureBackground;
    [SerializeField] protected SpriteRenderer gesture;
    [SerializeField] protected Animator animator;
    public SpriteRenderer spriteRenderer;

    protected Rigidbody rb;

    Vector3 direction;
    Vector3 position;

    int colorIndex;

    bool isDead;

    int actualSoulIndex;
    public virtual void Awake ( ) {

        rb = GetComponent<Rigidbody> ( );

    }

    /// <summary>
    /// The direction is normalized so speed alone sets the velocity: a target 3 right and 4 up
    /// gives (0.6, 0.8), and a speed of 5 gives velocity (3, 4).
    /// </summary>
    public virtual void Initialize ( Transform target, BaseGenerator generator ) {

        isDead = false;

        animator.Play ( "Bounce" );

        direction = target.position - transform.position;

        direction = direction.normalized;

        speed = BaseManager.Instance.GetSoulSpeed ( );
        rb.velocity = direction * speed;

        this.generator = generator;

        // The color index is captured now, so Compare fails once the session index moves on.
        colorIndex = SessionManager.Instance.GetActualIndex ( );

        GestureMain.GestureDefinition gestureDefinition = GestureMain.Instance.getGesture ( );

        actualSoulIndex = SessionManager.Instance.GetRandomSoulIndex ( );

        spriteRenderer.sprite = SessionManager.Instance.GetSoul ( actualSoulIndex );

        type = gestureDefinition.gestureClass;

        gesture.sprite = gestureDefinition.sprite;

    }

    public void Die ( ) {

        if (!isDead)
        {
            animator.SetTrigger ( "die" );
            isDead = true;
            // A zero direction makes FixedUpdate set the velocity to zero.
            direction = Vector2.zero;
        }
    }

	public void OnDieFinished ( ) {
		gameObject.SetActive ( false );
	}

    void FixedUpdate ( ) {

        rb.velocity = direction * speed;
    }



    /// <summary>
    /// Only y changes; x and z keep the current body position.
    /// </summary>
    public void NewHeight ( float y ) {

        position = rb.position;
        position.y = y;
        rb.MovePosition ( position );
    }

    /// <summary>
    /// Pays once: Die sets isDead, so later calls return 0.
    /// </summary>
    public virtual int Obtain ( ) {

        if ( !isDead ) {
            Die ( );

            // Soul sprite index 2 also grants one coin.
            if ( actualSoulIndex == 2 ) {
                BaseManager.Instance.playerInfo.AddCoins ( 1 );
                VisualFeedBack.Instance.coinsFeedback.ShowFeedback ( transform.position );
            }
            VisualFeedBack.Instance.ShowFeedback ( transform.position );
            return value;
        }

        return 0;
    }

    public bool Compare ( string type ) {

        if (type == this.type && colorIndex == SessionManager.Instance.GetActualIndex()) {
            return true;
        }

        return false;
    }

    void OnCollisionEnter ( Collision col ) {

        if (col.gameObject.CompareTag ( damageTag ) ) {
            SoundController.Instance.PlaySound ( "Fail", 0f );
            BaseManager.Instance.playerInfo.LoseLife ( );
			VisualFeedBack.Instance.ShowDamage ( );

		    CameraControl.Instance.CreateShake ( new CameraControl.ShakeInfo ( .4f, 10f ) );

            Die ( );
        }
    }
}
