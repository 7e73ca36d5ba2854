// Stand-in for the PoolManager add-on: named pools that reuse despawned instances of their prefabs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName] { get { return pools[poolName]; } }
        public bool ContainsKey(string poolName) { return pools.ContainsKey(poolName); }

        // A new pool on its own GameObject named after it.
        public SpawnPool Create(string poolName)
        {
            var pool = new GameObject(poolName).AddComponent<SpawnPool>();
            pool.poolName = poolName;
            Add(pool);
            return pool;
        }

        // Destroys the pool's GameObject with every instance under it.
        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool)) return false;
            pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }
        internal void Remove(SpawnPool pool)
        {
            SpawnPool found;
            if (pools.TryGetValue(pool.poolName, out found) && ReferenceEquals(found, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        // Set by the host on a pool placed in a scene (empty: the GameObject's name), with the prefabs it serves by name.
        public string poolName = "";
        public List<Transform> prefabList = new List<Transform>();

        // By reference: Unity's == makes destroyed objects equal to each other.
        readonly Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>(ReferenceEqualityComparer.Instance);
        readonly HashSet<Transform> spawned = new HashSet<Transform>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<string, Transform> byName = new Dictionary<string, Transform>();

        public Dictionary<string, Transform> prefabs { get { return byName; } }

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = name;
            foreach (Transform prefab in prefabList) if (prefab != null) byName[prefab.name] = prefab;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        // A despawned instance of the prefab if there is one, else a new one; parented under the pool and sent OnSpawned.
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            List<Transform> list;
            if (!instances.TryGetValue(prefab, out list)) instances[prefab] = list = new List<Transform>();
            byName[prefab.name] = prefab;
            list.RemoveAll(t => t == null);
            Transform inst = list.Find(t => !spawned.Contains(t));
            if (inst == null)
            {
                inst = (Transform)Instantiate(prefab, pos, rot);
                list.Add(inst);
            }
            inst.parent = transform;
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        // Plays the spawned copy and despawns it once it has stopped playing.
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
        {
            ParticleSystem ps = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
            ps.Play();
            StartCoroutine(DespawnWhenDone(ps));
            return ps;
        }

        IEnumerator DespawnWhenDone(ParticleSystem ps)
        {
            while (ps != null && ps.isPlaying) yield return null;
            if (ps != null && IsSpawned(ps.transform)) Despawn(ps.transform);
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
                return;
            }
            instance.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.parent = transform;
        }

        public bool IsSpawned(Transform instance) { return spawned.Contains(instance); }
    }
}
