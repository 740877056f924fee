/*
 * Fires a particle effect, with optional ambient audio, at a fixed interval plus random jitter.
 * OnEnable builds a pool of stopped prefab instances sized so effects can overlap. Update plays
 * the pool round-robin once the scheduled time passes, and CalculateNextFire advances both the
 * schedule and the pool index. OnDisable destroys the pool.
 */
using System.Collections.Generic;
using BattleTech;
using BattleTech.Rendering;
using UnityEngine;

public class PeriodicFxSpawner : MonoBehaviour
{
    public Object vfxPrefab;
    /// <summary>
    /// vfxInstances and particles are parallel lists: entry i of particles holds the particle
    /// systems found under instance i.
    /// </summary>
    private List<GameObject> vfxInstances;
    private List<ParticleSystem[]> particles;
    private float maxParticleLife = 0;

    public bool spawnAmbientAudio;
    public AudioEventList_amb audioEvent;

    public float period;

    public bool randomize;

    // amount of randomness, in seconds or parts of seconds
    // this value gets added to the time period between every fire event
    public float randomVariationMaximum;

    private float lastFiredTime = 0;

    private int lastFiredIndex = 0;
    private int nextFireIndex = 0;

    private int instancesNeeded = 0;

    /// <summary>
    /// Starts at zero, so the first Update after the first enable fires at once.
    /// </summary>
    private float nextFireTime = 0;

    private float curRandResult = 0;

    private float startTime;

    void OnEnable()
    {
        startTime = Time.time;
        lastFiredTime = startTime;

        // need 1 instance to check how long the particles will take on their own
        if (vfxPrefab != null)
        {
            vfxInstances = new List<GameObject>();
            vfxInstances.Add(Instantiate(vfxPrefab as GameObject));
            vfxInstances[0].transform.parent = gameObject.transform;
            vfxInstances[0].transform.position = gameObject.transform.position;
            vfxInstances[0].transform.rotation = gameObject.transform.rotation;
            particles = new List<ParticleSystem[]>();
            ParticleSystem[] newParts = vfxInstances[0].GetComponentsInChildren<ParticleSystem>();
            particles.Add(newParts);
            if (newParts.Length == 0)
            {
                return;
            }

            // loop through the parts, get the longest one
            foreach (var particle in particles[0])
            {
                // The longest main duration among the first instance's systems decides how many
                // instances are needed.
                if (particle.main.duration > maxParticleLife)
                {
                    maxParticleLife = particle.main.duration;
                }

                // Stopped so nothing plays until Update schedules it.
                particle.Stop();
            }

            // this calculation creates a number of instances such that the life of the longest particle will overlap at the point which the next event fire happens
            instancesNeeded = Mathf.Max(1, Mathf.CeilToInt(maxParticleLife / period));
        }

        // create additional instances
        if (instancesNeeded > vfxInstances.Count)
        {
            // Starts at 1 because the first instance already exists, which keeps each list index
            // equal to i.
            for (int i = 1; i < instancesNeeded; i++)
            {
                vfxInstances.Add(Instantiate(vfxPrefab as GameObject));
                vfxInstances[i].transform.parent = gameObject.transform;
                vfxInstances[i].transform.position = gameObject.transform.position;
                vfxInstances[i].transform.rotation = gameObject.transform.rotation;
                ParticleSystem[] newParts = vfxInstances[i].GetComponentsInChildren<ParticleSystem>();
                particles.Add(newParts);
            }
        }
        // Marking the last instance as last fired makes the rotation begin at index 0.
        lastFiredIndex = vfxInstances.Count - 1;
        nextFireIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= nextFireTime)
        {
            if (vfxInstances[nextFireIndex] != null)
            {
                if (particles[nextFireIndex] == null)
                {
                    return;
                }

                if (particles[nextFireIndex].Length == 0)
                {
                    return;
                }

                for (int i = 0; i < particles[nextFireIndex].Length; i++)
                {
                    BTCustomRenderer.SetVFXMultiplier(particles[nextFireIndex][i]);
                    particles[nextFireIndex][i].Play();
                }

                if (spawnAmbientAudio)
                {
                    AudioEventManager.SpawnAudioEmitter(audioEvent, gameObject.transform.position);
                }

                lastFiredIndex = nextFireIndex;
                CalculateNextFire();
            }
            else
            {
                // When the instance at this index no longer exists, only the audio is spawned and
                // the schedule advances.
                if (spawnAmbientAudio)
                {
                    AudioEventManager.SpawnAudioEmitter(audioEvent, gameObject.transform.position);
                    lastFiredIndex = nextFireIndex;
                    CalculateNextFire();
                }
            }
        }
    }

    void CalculateNextFire()
    {
        curRandResult = Random.Range(0, randomVariationMaximum);
        // The next time builds on the previous scheduled time rather than Time.time, so frame
        // delays do not accumulate; for example, period 2 and jitter 0.5 after a 10 s schedule
        // give 12.5.
        nextFireTime = lastFiredTime + period + curRandResult;
        lastFiredTime = nextFireTime;
        // Wraps the index after the last instance, so three instances fire 0, 1, 2, 0 and so on.
        if (lastFiredIndex >= vfxInstances.Count - 1)
        {
            nextFireIndex = 0;
        }
        else
        {
            nextFireIndex++;
        }
    }

    void OnDisable()
    {
        // cleanup
        for (int i = vfxInstances.Count - 1; i >= 0; i--)
        {
            // Each pooled instance is destroyed immediately; OnEnable builds a fresh list.
            DestroyImmediate(vfxInstances[i]);
        }
    }
}
