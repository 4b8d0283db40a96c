/*
 * Central singleton that owns PlayerInfo and turns completed gestures into growth, points and goal
 * progress. A gesture with a high enough score collects the visible souls of the matching class
 * inside a sphere around center. Their total value drives Grow, which starts the rise (OnMovingUp
 * fires every frame), the progress bar, the skull and the tower additions. The progress bar adds
 * to distance until it reaches distanceToGoal. OnGoalReached then resets it, sets a new goal from
 * the level curve and raises the goal object. Instance and playerInfo are set in Awake, so other
 * scripts can use them from Start on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BaseManager : MonoBehaviour {
    public static BaseManager Instance;

    [Header("Base")]
    [SerializeField] LayerMask detectionMask;
    [SerializeField] CameraFollow camera;
    [SerializeField] Transform center;
    [SerializeField] Skull skull;
    [SerializeField] CurveSaved speedCurve;
    [SerializeField] CurveSaved distanceCurve;
    [SerializeField] GameObject goalPrefab;
    [SerializeField] float multiplier;

    public PlayerInfo playerInfo;

    float lastTopPosition;

    public delegate void MovingUpEvent(Vector3 position);
    public event MovingUpEvent OnMovingUp;
    public event MovingUpEvent OnStartMovingUp;

    [SerializeField] Image image;
    [SerializeField] TowerGrowing towerGrowing;

    [SerializeField]
    UnityEvent OnGoalReachedEvent;

    /// <summary>
    /// Goal length in progress units: the level curve value, rounded, times 21.2.
    /// </summary>
    float distanceToGoal;
    float nextGoalHeight;
    float distance;
    /// <summary>
    /// Keeps OnGoalReached to one call per fill; it is set in OnGoalReached and cleared when a
    /// GrowCoroutine ends.
    /// </summary>
    bool goalReached;

    [SerializeField, Range(0, 1)]
    float gesturePrecision = 0.9f;
    [SerializeField]
    float radius = 3;

    private void Awake()
    {
        Instance = this;

        goalPrefab.transform.position = center.position;
        image.fillAmount = 0;

        playerInfo = new PlayerInfo();
        playerInfo.LoadInfo();
    }

    private void Start()
    {
        GestureDetection.Instance.AddGestureListener(OnGestureCompleted);
        playerInfo.OnLivesChanged += OnLivesChanged;

        // Sets the first goal as a starter call, with no sounds or event, and leaves goalReached
        // false.
        OnGoalReached(true);
    }

    public float GetSoulSpeed()
    {
        // For example, a curve value of 2 with a multiplier of 1.5 gives a speed of 3.
        return speedCurve.curve.Evaluate(playerInfo.level) * multiplier;
    }

    public void OnGestureCompleted(float score, string gestureClass)
    {
        if (score >= gesturePrecision)
        {
            var colliders = Physics.OverlapSphere(center.position, radius, detectionMask);

            List<LightSoul> souls = new List<LightSoul>();

            int soulsGuessed = 0;
            int value = 0;
            for (int i = 0; i < colliders.Length; i++)
            {
                var soul = colliders[i].GetComponent<LightSoul>();
                if (soul.Compare(gestureClass) && soul.spriteRenderer.isVisible)
                {
                    // The check below uses the running total, so a soul returning 0, such as a
                    // Boss before its last life, counts only if an earlier soul already made the
                    // total positive.
                    value += soul.Obtain();

                    if (value > 0)
                    {
                        soulsGuessed++;
                        souls.Add(soul);
                    }
                }
            }

            if (value > 0)
                Grow(value, soulsGuessed);

            // Points are added whenever the score passes, even when no soul was counted.
            playerInfo.AddPointsInGame(soulsGuessed);
        }
    }

    public void Grow(int value, int obtained)
    {
        // The coroutines run in parallel.
        StartCoroutine(GrowCoroutine(value, obtained));
        StartCoroutine(ProgressBar(obtained));
        skull.GoUp(obtained);
        StartCoroutine(CallNewTowers(obtained));

        if (obtained >= 2)
        {
            VisualFeedBack.Instance.ShowCombo(obtained);

            SoundController.Instance.PlaySound("Combo");
        }
        else
            SoundController.Instance.PlaySound("Ok");
    }


    IEnumerator CallNewTowers(int obtained)
    {
        for (int i = 0; i < obtained; i++)
        {
            towerGrowing.AddElement();
            // Adds one tower element every 0.1 s for each soul.
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator GrowCoroutine(int value, int obtained)
    {
        // The total rise is value times 0.045, spread over about 1/deltaTime frames. For example,
        // a value of 10 gives 0.45, and that same total goes to points.
        float scale = 0.045f * 1;

        float elapsed = 0f;
        float amount = (value * scale) * Time.deltaTime;

        if (OnStartMovingUp != null)
            OnStartMovingUp(center.position);

        while (elapsed < value * scale)
        {
            elapsed += amount;

            if (OnMovingUp != null)
                OnMovingUp(center.position);

            playerInfo.AddPoints(amount);
            yield return null;
        }

        goalReached = false;
    }

    IEnumerator ProgressBar(int steps)
    {
        // elapsed grows by 2·deltaTime, so the loop lasts about half a second and adds about 21.2
        // per soul. With a curve value of 5, the goal is 106 and five souls fill it.
        float increment = 21.2f* steps * Time.deltaTime * 2;
        float elapsed = 0f;

        while (elapsed < 1f)
        {
            elapsed += Time.deltaTime * 2;
            distance += increment;
            image.fillAmount = distance / distanceToGoal;
            // The float sum of the increments may end just under the goal; 0.01 is far below a soul.
            if (distance >= distanceToGoal - 0.01f && !goalReached)
                OnGoalReached();
            yield return null;
        }
    }

    void OnLivesChanged(int lives)
    {
        // Damages the skull on every lives change, whatever the new value.
        skull.GetDamage();
    }

    public void OnGoalReached(bool Starter = false)
    {
        // A starter call leaves goalReached false; a real one blocks repeats until growth ends.
        goalReached = !Starter;

        skull.LevelUp();
        distance = 0;
        distanceToGoal = Mathf.RoundToInt(distanceCurve.curve.Evaluate(playerInfo.level)) * 21.2f;
        image.fillAmount = 0;

        if (!Starter)
            OnGoalReachedEvent.Invoke();

        if(!Starter)
        {
            SoundController.Instance.PlaySound("LevelUp");
            SoundController.Instance.PlaySound("Laugh", 0.2f);
        }

        // Raises the goal marker by the new goal length.
        StartCoroutine(UpGameobject(goalPrefab, distanceToGoal));
    }

    IEnumerator UpGameobject(GameObject obj, float distance)
    {
        float elapsed = 0f;
        // Like the other movers, the step is based on the first frame's deltaTime, so the move
        // takes about 1/deltaTime frames.
        float amount = distance * Time.deltaTime;

        float transformTarget = obj.transform.position.y + distance;

        while (elapsed < distance)
        {
            elapsed += amount;
            obj.transform.position += Vector3.up * amount;

            yield return null;
        }

        // Snaps to the target y computed at the start, removing accumulated float drift.
        obj.transform.position = new Vector3(obj.transform.position.x, transformTarget, obj.transform.position.z);
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(center.position, radius);
    }
}
