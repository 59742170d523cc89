// Replacement for the PathologicalGames PoolManager object pool, written from the game's calls:
// pools register by their GameObject's name, spawn reuses despawned instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPools Pools = new SpawnPools();
    }

    public class SpawnPools
    {
        internal Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        // The pool of that name, or null.
        public SpawnPool this[string name]
        {
            get
            {
                SpawnPool pool;
                pools.TryGetValue(name, out pool);
                return pool;
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        private Dictionary<Transform, string> prefabNames = new Dictionary<Transform, string>();
        private List<Transform> despawned = new List<Transform>();

        void Awake()
        {
            PoolManager.Pools.pools[gameObject.name] = this;
        }

        public Transform Spawn(string prefabName)
        {
            Transform instance = despawned.Find(t => t != null && prefabNames[t] == prefabName);
            if (instance != null)
            {
                despawned.Remove(instance);
                instance.gameObject.SetActive(true);
                return instance;
            }
            instance = ((GameObject)Instantiate(Resources.Load(prefabName))).transform;
            instance.SetParent(transform, false);
            prefabNames[instance] = prefabName;
            return instance;
        }

        // Deactivates the instance and keeps it for reuse.
        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            despawned.Add(instance);
        }
    }
}
