// Stand-in for PoolManager (PathologicalGames): named pools that keep despawned instances and hand
// them out again before cloning a prefab anew.
using System;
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
        public delegate void OnCreatedDelegate(SpawnPool pool);

        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        readonly Dictionary<string, OnCreatedDelegate> onCreated = new Dictionary<string, OnCreatedDelegate>();

        /// <summary>Throws for a name no pool holds.</summary>
        public SpawnPool this[string poolName]
        {
            get
            {
                if (!pools.TryGetValue(poolName, out SpawnPool pool))
                {
                    throw new KeyNotFoundException("No pool named " + poolName);
                }
                return pool;
            }
        }

        /// <summary>Runs the delegate when a pool of that name is created; earlier delegates run first.</summary>
        public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
        {
            onCreated.TryGetValue(poolName, out OnCreatedDelegate existing);
            onCreated[poolName] = existing + createdDelegate;
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
            if (onCreated.TryGetValue(pool.poolName, out OnCreatedDelegate created))
            {
                created(pool);
            }
        }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out SpawnPool held) && held == pool)
            {
                pools.Remove(pool.poolName);
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly HashSet<Transform> spawned = new HashSet<Transform>();

        void Awake()
        {
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(Transform prefab, Transform parent)
        {
            if (!despawned.TryGetValue(prefab, out List<Transform> free))
            {
                despawned[prefab] = free = new List<Transform>();
            }
            Transform instance;
            if (free.Count > 0)
            {
                instance = free[0];
                free.RemoveAt(0);
            }
            else
            {
                instance = Instantiate(prefab, parent);
                prefabOf[instance] = prefab;
            }
            instance.SetParent(parent);
            instance.gameObject.SetActive(true);
            spawned.Add(instance);
            instance.gameObject.SendMessage("OnSpawned", this);
            return instance;
        }

        Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            Transform instance = Spawn(prefab, parent);
            instance.position = position;
            instance.rotation = rotation;
            return instance;
        }

        /// <summary>A spawned system starts playing.</summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 position, Quaternion rotation)
        {
            var system = Spawn(prefab.transform, position, rotation, transform).GetComponent<ParticleSystem>();
            system.Play();
            return system;
        }

        /// <summary>A spawned source starts playing.</summary>
        public AudioSource Spawn(AudioSource prefab, Vector3 position, Quaternion rotation)
        {
            var source = Spawn(prefab.transform, position, rotation, transform).GetComponent<AudioSource>();
            source.Play();
            return source;
        }

        public AudioSource Spawn(AudioSource prefab)
        {
            return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
        }

        /// <summary>Deactivates the instance and keeps it for the next Spawn of its prefab; anything else is left alone.</summary>
        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                return;
            }
            instance.gameObject.SendMessage("OnDespawned", this);
            instance.gameObject.SetActive(false);
            despawned[prefabOf[instance]].Add(instance);
        }

        public void Despawn(Transform instance, float seconds)
        {
            StartCoroutine(DespawnLater(instance, seconds));
        }

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance);
        }
    }
}
