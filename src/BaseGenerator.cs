/*
 * Spawns pooled LightSoul objects from a generator point that wanders between five points derived
 * from the camera viewport along the bottom and lower sides of the screen. Start builds the pool
 * and subscribes to BaseManager's level, lives and camera-rise events. It then runs two
 * coroutines, one moving the generator and one spawning at random intervals. Spawned souls are
 * kept in generatedSouls, so a level change or zero lives can kill them all, and camera rises pass
 * the new height to each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseGenerator : MonoBehaviour {
    [SerializeField]
    private SinglePool souls;
    [SerializeField]
    private Transform height;
    [SerializeField]
    private CurveSaved spawnTime;

    /// <summary>
    /// Filled in Start as left-middle, bottom-left, bottom-centre, bottom-right, right-middle; the
    /// generator only moves between neighbouring indices.
    /// </summary>
    public List<Vector3> points = new List<Vector3>();
    private Vector3 generatorPosition;
    [SerializeField]
    private List<LightSoul> generatedSouls = new List<LightSoul>();
    [SerializeField]
    private int generatorIndex;

    void Start () {
        souls.CreatePool(5);

        souls.AddReceiveObjectListener(OnSoulDisabled);

        BaseManager.Instance.playerInfo.OnLevelChanged += OnLevelUp;
        BaseManager.Instance.playerInfo.OnLivesChanged += OnLivesChanged;
        BaseManager.Instance.OnMovingUp += OnMovingUpCamera;

        points.Clear();
        points.Add(Camera.main.ViewportToWorldPoint(new Vector3(0, 0.4f)));
        points.Add(Camera.main.ViewportToWorldPoint(new Vector3(0, 0)));
        points.Add(Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0)));
        points.Add(Camera.main.ViewportToWorldPoint(new Vector3(1, 0)));
        points.Add(Camera.main.ViewportToWorldPoint(new Vector3(1, 0.4f)));

        StartCoroutine(GeneratorMov());
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1, spawnTime.curve.Evaluate(BaseManager.Instance.playerInfo.level)));

            SpawnObject();
        }
    }

    public void SpawnObject()
    {
        // The sphere has no layer mask, so any collider within 5 units, such as an earlier soul,
        // cancels this spawn until the next timer tick.
        if (Physics.OverlapSphere(generatorPosition, 5).Length > 0)
            return;

        GameObject obj = souls.getObject();
        // Uses the generator's x and z but sits 2 units below the height transform.
        obj.transform.position = new Vector3(generatorPosition.x, height.position.y - 2, generatorPosition.z);
        obj.GetComponent<LightSoul>().Initialize(height, this);
        generatedSouls.Add(obj.GetComponent<LightSoul>());
    }

    IEnumerator GeneratorMov()
    {
        generatorIndex = 0;
        for (int i = 0; i < points.Count; i++)
        {
            generatorPosition = points[generatorIndex];
        }

        while (true)
        {
            int indexTarget = generatorIndex;

            // Picks a direction with roughly even odds.
            bool right = Random.Range(0.0f, 10) >= 5;

            if(right)
                indexTarget = generatorIndex + 1;
            else
                indexTarget = generatorIndex - 1;

            // At either end the direction is forced inward (0 goes to 1, the last index to the one
            // before it), so the index stays in range.
            if (generatorIndex == 0)
                indexTarget = 1;

            if (generatorIndex >= points.Count-1)
                indexTarget = points.Count - 2;

            Vector3 direction = (points[indexTarget] - generatorPosition).normalized;
            float distance = Vector3.Distance(generatorPosition, points[indexTarget]);
            // Each step is distance times the first frame's deltaTime, so a leg lasts about
            // 1/deltaTime frames: distance 6 at 0.02 s gives 0.12 per frame over 50 frames. A
            // timeScale of 0 freezes the leg.
            float amount = (distance) * Time.deltaTime;
            float elapsed = 0f;
            while (elapsed < distance)
            {
                elapsed += amount * Time.timeScale;
                generatorPosition = generatorPosition + (direction * amount * Time.timeScale);
                yield return null;             
            }

            generatorIndex = indexTarget;
            // Snaps onto the exact point to drop the last step's overshoot.
            generatorPosition = points[generatorIndex];

            yield return null;
        }
    }

    void OnMovingUpCamera(Vector3 position)
    {
        for (int i = 0; i < generatedSouls.Count; i++)
        {
            generatedSouls[i].NewHeight(position.y);
        }
    }

    void OnSoulDisabled(GameObject soul)
    {

    }

    /// <summary>
    /// Kills and forgets every tracked soul, then tries one immediate spawn, which is still subject
    /// to the overlap check.
    /// </summary>
    void OnLevelUp(int level)
    {
        for (int i = 0; i < generatedSouls.Count; i++)
        {
            generatedSouls[i].Die();
        }

        generatedSouls.Clear();

        SpawnObject();
    }

    void OnLivesChanged(int lives)
    {
        if (lives <= 0)
        {
            // Ends both movement and timed spawning, but the event subscriptions remain, so a
            // later level change still spawns once.
            StopAllCoroutines();

            for (int i = 0; i < generatedSouls.Count; i++)
            {
                generatedSouls[i].Die();
            }
            generatedSouls.Clear();
        }
    }

    private void OnDrawGizmos()
    {
        for (int i = 0; i < points.Count; i++)
        {
            Gizmos.DrawWireSphere(points[i], 0.5f);
        }

        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(generatorPosition,5);
    }
}
