/*
 * Singleton, found or created on first access, that holds short-lived footstep and scorch decals
 * for terrain. AddFootstep and AddScorch store a yaw-only transform and a start time in lists
 * capped at maxDecals. ProcessFootsteps and ProcessScorches drop expired entries, write fade
 * alphas into a global shader float array, and return the shared matrix array with the live count.
 * Each footstep also starts a wind zone from a pool of 32 at the step position. Buffers, materials
 * and the pool are allocated on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering {
    public class FootstepManager : MonoBehaviour {

        public static FootstepManager _instance;
        public static FootstepManager Instance {
            get {
                if (_instance != null) { return _instance; }

                // Searches the scene only while no instance is cached; if none exists, a new
                // GameObject is created to host one.
                _instance = FindObjectOfType(typeof(FootstepManager)) as FootstepManager;
                if (_instance == null) {
                    var go = new GameObject("Footstep Manager");
                    _instance = go.AddComponent<FootstepManager>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Caps both lists and sizes every matrix and alpha array, so list index i always has a
        /// slot in the arrays.
        /// </summary>
        public static readonly int maxDecals = 125;
        /// <summary>
        /// Footsteps live 20 s and scorches 30 s; each fades out over its last 4 s.
        /// </summary>
        private static readonly float footstepLife = 20.0f;
        private static readonly float scorchLife = 30.0f;
        private static readonly float decalFadeTime = 4.0f;

        private BTWindZone[] _windZones;

        /// <summary>
        /// Immutable record of a decal's placement and start time; a start time of -1 marks a
        /// persistent scorch.
        /// </summary>
        internal class TerrainDecal {
            internal Matrix4x4 transformMatrix { get; private set; }
            internal float startTime { get; private set; }

            internal TerrainDecal(Vector3 position, Quaternion rotation, Vector3 scale, float time) {
                transformMatrix = Matrix4x4.TRS(position, rotation, scale);
                startTime = time;
            }
        }

        private BTWindZone[] windZones {
            get {
                // The first zone is instantiated from a resource and the other 31 are cloned from
                // it.
                if (_windZones == null || _windZones.Length == 0) {
                    _windZones = new BTWindZone[32];

                    _windZones[0] = Instantiate(Resources.Load<GameObject>("Internal/FootstepWindzone"))
                        .GetComponent<BTWindZone>();
                    for (int i = 1; i < _windZones.Length; i++) {
                        _windZones[i] = Instantiate(_windZones[0].gameObject).GetComponent<BTWindZone>();
                    }
                }

                return _windZones;
            }
        }

        private Material _footstepMaterial;
        public Material footstepMaterial {
            get {
                if (_footstepMaterial == null) {
                    // Loaded from Resources once; instancing and the _DYNAMIC keyword are set on
                    // that first load.
                    _footstepMaterial = Resources.Load<Material>("Decals/FootstepMaterial");
                    _footstepMaterial.enableInstancing = true;
                    _footstepMaterial.EnableKeyword("_DYNAMIC");
                }
                return _footstepMaterial;
            }
        }

        private Material _urbanFootstepMaterial;
        public Material urbanFootstepMaterial {
            get {
                if (_urbanFootstepMaterial == null) {
                    _urbanFootstepMaterial = Resources.Load<Material>("Decals/UrbanFootstepMaterial");
                    _urbanFootstepMaterial.enableInstancing = true;
                    _urbanFootstepMaterial.EnableKeyword("_DYNAMIC");
                }
                return _urbanFootstepMaterial;
            }
        }

        private Material _scorchMaterial;
        public Material scorchMaterial {
            get {
                if (_scorchMaterial == null) {
                    _scorchMaterial = Resources.Load<Material>("Decals/ScorchMaterial");
                    _scorchMaterial.enableInstancing = true;
                    _scorchMaterial.EnableKeyword("_DYNAMIC");
                }
                return _scorchMaterial;
            }
        }


        private Matrix4x4[] _footstepTRS;
        private Matrix4x4[] footstepTRS {
            get {
                if (_footstepTRS == null) {
                    _footstepTRS = new Matrix4x4[maxDecals];
                }
                return _footstepTRS;
            }
        }

        private float[] _footstepAlphas;
        private float[] footstepAlphas {
            get {
                if (_footstepAlphas == null) {
                    _footstepAlphas = new float[maxDecals];
                }
                return _footstepAlphas;
            }
        }

        private List<TerrainDecal> _footstepList;
        private List<TerrainDecal> footstepList {
            get {
                if (_footstepList == null) {
                    _footstepList = new List<TerrainDecal>(maxDecals);
                }
                return _footstepList;
            }
        }

        public Matrix4x4[] ProcessFootsteps(out int numFootsteps, bool isUrban) {

            float currentTime = Time.realtimeSinceStartup;
            float endTime;
            float startTime;
            // RemoveAt(i--) steps back so the entry shifted into slot i is processed on the next
            // pass rather than skipped.
            for (int i = 0; i < footstepList.Count && i < maxDecals; i++) {
                TerrainDecal footstep = footstepList[i];

                if (currentTime - footstep.startTime > footstepLife) {
                    footstepList.RemoveAt(i--);
                    continue;
                } else {
                    // The fade starts at start + 20 - 4. At age 18, endTime = (18 - 16) / 4 = 0.5
                    // and the alpha is 0.5. At age 10, endTime = -1.5 and SmoothStep clamps the
                    // alpha to 1. At age 20, the alpha reaches 0.
                    startTime = footstep.startTime + footstepLife - decalFadeTime;
                    endTime = (currentTime - startTime) / decalFadeTime;
                }

                footstepAlphas[i] = Mathf.SmoothStep(0.0f, 1.0f, 1.0f - endTime);
                footstepTRS[i] = footstep.transformMatrix;
            }

            // The whole array is uploaded; slots at or beyond numFootsteps keep values from
            // earlier calls.
            Shader.SetGlobalFloatArray("_BT_FootstepAlpha", footstepAlphas);

            numFootsteps = footstepList.Count;
            // The same array is returned every call and overwritten by the next one.
            return footstepTRS;
        }

        private Matrix4x4[] _scorchTRS;
        private Matrix4x4[] scorchTRS {
            get {
                if (_scorchTRS == null) {
                    _scorchTRS = new Matrix4x4[maxDecals];
                }
                return _scorchTRS;
            }
        }

        private float[] _scorchAlphas;
        private float[] scorchAlphas {
            get {
                if (_scorchAlphas == null) {
                    _scorchAlphas = new float[maxDecals];
                }
                return _scorchAlphas;
            }
        }

        private List<TerrainDecal> _scorchList;
        private List<TerrainDecal> scorchList {
            get {
                if (_scorchList == null) {
                    _scorchList = new List<TerrainDecal>(maxDecals);
                }
                return _scorchList;
            }
        }

        public Matrix4x4[] ProcessScorches(out int numScorches) {

            float currentTime = Time.realtimeSinceStartup;
            float endTime;
            float startTime;
            for (int i = 0; i < scorchList.Count && i < maxDecals; i++) {

                TerrainDecal footstep = scorchList[i];

                endTime = 0.0f;
                // A persistent scorch keeps endTime at 0, so its alpha stays 1 and it is never
                // removed.
                if (footstep.startTime != -1.0f) {

                    if (currentTime - footstep.startTime > scorchLife) {
                        scorchList.RemoveAt(i--);
                        continue;

                    } else {
                        // Same formula with a 30 s life: at age 28 the fade began at 26, so
                        // endTime = 0.5.
                        startTime = footstep.startTime + scorchLife - decalFadeTime;
                        endTime = (currentTime - startTime) / decalFadeTime;
                    }
                }

                scorchAlphas[i] = Mathf.SmoothStep(0.0f, 1.0f, 1.0f - endTime);
                scorchTRS[i] = footstep.transformMatrix;
            }

            Shader.SetGlobalFloatArray("_BT_ScorchAlpha", scorchAlphas);

            numScorches = scorchList.Count;
            return scorchTRS;
        }

        public bool AddFootstep(Vector3 position, Vector3 forward, Vector3 scale) {
            // When the list is full the new decal is rejected; existing ones are not evicted.
            if (footstepList.Count >= maxDecals) {
                return false;
            }

            // Strip x and z from rotation
            Quaternion q = Quaternion.LookRotation(forward);
            // Only the heading around Y is kept, so the decal lies flat whatever the tilt of
            // forward.
            float y = q.eulerAngles.y;
            q = Quaternion.Euler(0.0f, y, 0.0f);

            footstepList.Add(new TerrainDecal(position, q, scale, Time.realtimeSinceStartup));

            // Uses the first disabled zone; if all 32 are enabled, the footstep gets no wind.
            for (int i = 0; i < windZones.Length; i++) {
                if (windZones[i].enabled == false) {
                    windZones[i].transform.position = position;
                    windZones[i].enabled = true;
                    windZones[i].PlayAnimCurve();
                    break;
                }
            }

            return true;
        }

        public bool AddScorch(Vector3 position, Vector3 forward, Vector3 scale, bool persistent) {

            if (scorchList.Count >= maxDecals) {
                return false;
            }

            // -1 is the sentinel that ProcessScorches treats as never expiring.
            float startTime = (persistent) ? -1.0f : Time.realtimeSinceStartup;

            // Strip x and z from rotation
            Quaternion q = Quaternion.LookRotation(forward);
            float y = q.eulerAngles.y;
            q = Quaternion.Euler(0.0f, y, 0.0f);

            scorchList.Add(new TerrainDecal(position, q, scale, startTime));
            return true;
        }

        private void OnDestroy() {
            // Clears the cache so the next Instance access searches or creates again.
            _instance = null;
        }
    }

}
