using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one prefab, handed out active and taken back once they are deactivated.
/// </summary>
[System.Serializable]
public class SinglePool {
    [SerializeField]
    GameObject prefab;

    List<GameObject> objects = new List<GameObject>();
    Transform parent;

    public delegate void ReceiveObjectEvent(GameObject obj);
    event ReceiveObjectEvent OnReceiveObject;

    public void CreatePool(int count)
    {
        CreatePool(count, null);
    }

    public void CreatePool(int count, Transform parent)
    {
        this.parent = parent;
        for (int i = 0; i < count; i++)
            AddObject();
    }

    /// <summary>
    /// When every copy is out, one more is made.
    /// </summary>
    public GameObject getObject()
    {
        GameObject obj = objects.Find(x => !x.activeSelf);
        if (obj == null)
            obj = AddObject();

        obj.GetComponent<PooledObject>().handedOut = true;
        obj.SetActive(true);
        return obj;
    }

    public void AddReceiveObjectListener(ReceiveObjectEvent listener)
    {
        OnReceiveObject += listener;
    }

    GameObject AddObject()
    {
        GameObject obj = parent ? Object.Instantiate(prefab, parent) : Object.Instantiate(prefab);
        obj.SetActive(false);
        obj.AddComponent<PooledObject>().pool = this;
        objects.Add(obj);
        return obj;
    }

    void Receive(GameObject obj)
    {
        if (OnReceiveObject != null)
            OnReceiveObject(obj);
    }

    /// <summary>
    /// Tells the pool when a handed-out copy is deactivated.
    /// </summary>
    class PooledObject : MonoBehaviour {
        public SinglePool pool;
        public bool handedOut;

        void OnDisable()
        {
            if (handedOut)
            {
                handedOut = false;
                pool.Receive(gameObject);
            }
        }
    }
}
