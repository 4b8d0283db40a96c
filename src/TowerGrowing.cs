/*
 * Stacks tower pieces upward. On each AddElement call, the lowest piece in the cycle drops from
 * high above onto the top of the stack, the top rises by separation, and a marker object moves to
 * the new top. Pieces are reused in turn, and SetMaterial shifts the fog range on a material by an
 * increment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerGrowing : MonoBehaviour {
    [SerializeField]
    List<GameObject> towers;
    [SerializeField]
    Material fogMaterial;

    [SerializeField]
    float separation;
    [SerializeField]
    int actualIndex;

    [SerializeField]
    Transform HighestPositionObject;
    float highestPosition;

    [SerializeField]
    float fogStart = 0;
    [SerializeField]
    float fogEnd;

    void Start () {
        actualIndex = towers.Count-1;

        // Sorting highest first makes the last index, stored in actualIndex, the lowest piece.
        towers.Sort(delegate (GameObject x, GameObject y)
        {
            return y.transform.position.y.CompareTo(x.transform.position.y);
        });


        highestPosition = towers[0].transform.position.y;
        for (int i = 0; i < towers.Count; i++)
        {
            if (towers[i].transform.position.y > highestPosition)
                highestPosition = towers[i].transform.position.y;
        }
        HighestPositionObject.position = new Vector3(HighestPositionObject.position.x, highestPosition, HighestPositionObject.position.z);

    }

    public void SetMaterial(float increment)
    {
        // For example, a fog range of 0 to 10 with an increment of 2 becomes 2 to 12.
        fogStart += increment;
        fogEnd += increment;
        fogMaterial.SetFloat("_FogStart", fogStart);
        fogMaterial.SetFloat("_FogEnd", fogEnd);
    }

    public void AddElement()
    {
        // For example, with the top at 10 and a separation of 2, the piece is sent to 12. The
        // index then moves up the list and wraps back to the last entry.
        StartCoroutine(AddTower(towers[actualIndex].transform, highestPosition+ separation));
        highestPosition += separation;
        HighestPositionObject.position = new Vector3(HighestPositionObject.position.x, highestPosition, HighestPositionObject.position.z);
        actualIndex--;

        if(actualIndex<0)
            actualIndex = towers.Count - 1;

    }

    IEnumerator AddTower(Transform tower, float target)
    {

        float elapsed = 0.0f;

        Vector3 targetPosition = new Vector3(tower.position.x, target, tower.position.z);
        // The piece starts 300 units above its target.
        tower.position += Vector3.up * 300;

        // The step is fixed from the first frame's deltaTime, and each Lerp starts from the
        // current position, so the drop eases out; at 60 fps it takes about 30 frames. The final
        // line snaps the piece exactly onto the target.
        float amount = Time.deltaTime * 2;
        while (elapsed < 1.0f)
        {
            elapsed += amount;
            tower.position = Vector3.Lerp(tower.position, targetPosition, elapsed);



            yield return null;
        }
        tower.position = targetPosition;

    }
}
