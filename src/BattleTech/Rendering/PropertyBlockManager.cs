/*
 * Keeps a list of named, typed shader values and applies them as one MaterialPropertyBlock to the
 * mesh and skinned-mesh renderers under a root object. The same renderers are used for stipple
 * fades in and out. UpdateCache gathers the renderers, then UpdateProperties rebuilds the block
 * from the list and applies it. AddProperty and RemoveProperty change the list and reapply. FadeIn
 * and FadeOut start a coroutine that swaps each renderer's materials for copies with
 * _STIPPLE_FADE, animates _StippleAlpha through a temporary setting, and then puts the original
 * materials back. Overlapping fades share fadeGeneration and fadeOriginals, so each renderer's
 * originals are recorded once and restored once. OnDisable removes the block from the renderers.
 */
using UnityEngine;
using ZENVORIA;
using ZENVORIA.Collections.Generic;
using ZENVORIA.Logging;
using System.Collections;
using System.Collections.Generic;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class PropertyBlockManager : MonoBehaviour
    {
        /// <summary>
        /// Holds one shader value whose type is fixed by the constructor overload used. A setter
        /// for another type logs an error and leaves the stored value unchanged. Because this is a
        /// class, a caller that keeps a reference can change its value and call UpdateProperties to
        /// push the change, which is what FadeRoutine does.
        /// </summary>
        public class PropertySetting
        {
            public enum PropertyTypes
            {
                Color = 0,
                Float,
                Matrix,
                Texture,
                Vector,
                FloatArray
            }

            PropertyTypes propertyType;
            string propertyName;

            Color propertyColor;
            float propertyFloat;
            Matrix4x4 propertyMatrix;
            Texture propertyTexture;
            Vector4 propertyVector;
            float[] propertyFloatArray;

            public PropertyTypes PropertyType { get => propertyType; }
            public string PropertyName { get => propertyName; }

            public PropertySetting(string name, Color value)
            {
                propertyType = PropertyTypes.Color;
                propertyName = name;
                propertyColor = value;
            }

            public PropertySetting(string name, float value)
            {
                propertyType = PropertyTypes.Float;
                propertyName = name;
                propertyFloat = value;
            }

            public PropertySetting(string name, Matrix4x4 value)
            {
                propertyType = PropertyTypes.Matrix;
                propertyName = name;
                propertyMatrix = value;
            }

            public PropertySetting(string name, Texture value)
            {
                propertyType = PropertyTypes.Texture;
                propertyName = name;
                propertyTexture = value;
            }

            public PropertySetting(string name, Vector4 value)
            {
                propertyType = PropertyTypes.Vector;
                propertyName = name;
                propertyVector = value;
            }

            public PropertySetting(string name, float[] value)
            {
                propertyType = PropertyTypes.FloatArray;
                propertyName = name;
                propertyFloatArray = value;
            }

            public Color PropertyColor
            {
                get => propertyColor;
                set
                {
                    if (propertyType != PropertyTypes.Color)
                    {
                        TypeMismatch("Color");
                        return;
                    }
                    propertyColor = value;
                }
            }

            public float PropertyFloat
            {
                get => propertyFloat;
                set
                {
                    if (propertyType != PropertyTypes.Float)
                    {
                        TypeMismatch("Float");
                        return;
                    }
                    propertyFloat = value;
                }
            }

            public Matrix4x4 PropertyMatrix
            {
                get => propertyMatrix;
                set
                {
                    if (propertyType != PropertyTypes.Matrix)
                    {
                        TypeMismatch("Matrix");
                        return;
                    }
                    propertyMatrix = value;
                }
            }


            public Texture PropertyTexture
            {
                get => propertyTexture;
                set
                {
                    if (propertyType != PropertyTypes.Texture)
                    {
                        TypeMismatch("Texture");
                        return;
                    }
                    propertyTexture = value;
                }
            }

            public Vector4 PropertyVector
            {
                get => propertyVector;
                set
                {
                    if (propertyType != PropertyTypes.Vector)
                    {
                        TypeMismatch("Vector");
                        return;
                    }
                    propertyVector = value;
                }
            }

            public float[] PropertyFloatArray
            {
                get => propertyFloatArray;
                set
                {
                    if (propertyType != PropertyTypes.FloatArray)
                    {
                        TypeMismatch("Float Array");
                        return;
                    }
                    propertyFloatArray = value;
                }
            }

            /// <summary>
            /// Only logs. The caller returns straight after, so a mismatched assignment changes
            /// nothing.
            /// </summary>
            void TypeMismatch(string failedType)
            {
                Debug.LogError("Tried to set " + failedType + " property on a property of type " + propertyType);
            }

            void TypeMismatch()
            {
                TypeMismatch("incorrectly typed");
            }
        }

        /// <summary>
        /// Contains compares by reference because PropertySetting doesn't override Equals. Two
        /// settings with the same name can both be listed, and whichever is applied later in the
        /// list sets the block's value.
        /// </summary>
        FastList<PropertySetting> properties = new FastList<PropertySetting>();
        SkinnedMeshRenderer[] skinnedRendererCache;
        MeshRenderer[] meshRendererCache;
        public GameObject rootObject;
        public MaterialPropertyBlock propertyBlock { get; private set; }
        /// <summary>
        /// Goes up by one each time a fade starts. A fade restores materials only if its own number
        /// is still the latest.
        /// </summary>
        int fadeGeneration;
        /// <summary>
        /// Maps each renderer to its materials from before any running fade, so stacked fades never
        /// record another fade's copies as originals.
        /// </summary>
        Dictionary<Renderer, Material[]> fadeOriginals = new Dictionary<Renderer, Material[]>();

        public MeshRenderer[] MeshRendererCache
        {
            get { return meshRendererCache; }
        }

        public SkinnedMeshRenderer[] SkinnedRendererCache
        {
            get { return skinnedRendererCache; }
        }

        public bool ContainsSkinnedRenderers
        {
            get
            {
                return SkinnedRendererCache.Length > 0;
            }
        }

        public bool ContainsMeshRenderers
        {
            get
            {
                return MeshRendererCache.Length > 0;
            }
        }

        public void UpdateProperties()
        {
            // The block is cleared and rebuilt from the list every time, so a property removed
            // from the list also disappears from the renderers.
            if (propertyBlock != null)
            {
                propertyBlock.Clear();
            }
            else
            {
                propertyBlock = new MaterialPropertyBlock();
            }

            foreach(var property in properties)
            {
                AddPropertyToBlock(property);
            }

            if(skinnedRendererCache != null)
            {
                foreach(var renderer in skinnedRendererCache)
                {
                    // Null entries are skipped. The blip renderers added in UpdateCache can be
                    // null, and renderers can be destroyed after caching.
                    if(renderer != null)
                        renderer.SetPropertyBlock(propertyBlock);
                }
            }

            if(meshRendererCache != null)
            {
                foreach(var renderer in meshRendererCache)
                {
                    if(renderer != null)
                        renderer.SetPropertyBlock(propertyBlock);
                }
            }
        }

        void AddPropertyToBlock(PropertySetting property)
        {
            switch (property.PropertyType)
            {
                case PropertySetting.PropertyTypes.Color:
                    propertyBlock.SetColor(property.PropertyName, property.PropertyColor);
                    break;
                case PropertySetting.PropertyTypes.Float:
                    propertyBlock.SetFloat(property.PropertyName, property.PropertyFloat);
                    break;
                case PropertySetting.PropertyTypes.Matrix:
                    propertyBlock.SetMatrix(property.PropertyName, property.PropertyMatrix);
                    break;
                case PropertySetting.PropertyTypes.Texture:
                    // A null texture is left out of the block, so the material's own texture is
                    // used instead.
                    if (property.PropertyTexture != null)
                    {
                        propertyBlock.SetTexture(property.PropertyName, property.PropertyTexture);
                    }
                    break;
                case PropertySetting.PropertyTypes.Vector:
                    propertyBlock.SetVector(property.PropertyName, property.PropertyVector);
                    break;
                case PropertySetting.PropertyTypes.FloatArray:
                    propertyBlock.SetFloatArray(property.PropertyName, property.PropertyFloatArray);
                    break;
            }
        }

        public void AddProperty(ref PropertySetting newProperty)
        {
            // The properties are reapplied even when the setting is already listed, so calling
            // this again after changing a setting's value pushes the new value.
            if (!properties.Contains(newProperty))
            {
                properties.Add(newProperty);
            }
            UpdateProperties();
        }

        public void RemoveProperty(ref PropertySetting oldProperty)
        {
            if (properties.Contains(oldProperty))
            {
                properties.RemoveFast(oldProperty);
            }

            UpdateProperties();
        }

        public void UpdateCache()
        {
            // The true argument also collects renderers on inactive children.
            skinnedRendererCache = rootObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            meshRendererCache = rootObject.GetComponentsInChildren<MeshRenderer>(true);

            List<MeshRenderer> list = new List<MeshRenderer>();
            // Renderers carrying a BTDecal are left out, so they never get this block or take part
            // in fades.
            foreach (var meshRen in meshRendererCache)
            {
                if (meshRen.GetComponent<BTDecal>() == null)
                {
                    list.Add(meshRen);
                }
            }
            meshRendererCache = list.ToArray();

            var pilot = GetComponent<PilotableActorRepresentation>();

            if (pilot != null && pilot.BlipObjectIdentified != null && pilot.BlipObjectUnknown != null)
            {
                // The two blip renderers are added at the end: identified in the last slot,
                // unknown in the one before. For example, 5 renderers grow to 7, with index 6
                // identified and index 5 unknown.
                System.Array.Resize(ref meshRendererCache, meshRendererCache.Length + 2);
                meshRendererCache[meshRendererCache.Length - 1] = pilot.BlipObjectIdentified.GetComponentInChildren<MeshRenderer>();
                meshRendererCache[meshRendererCache.Length - 2] = pilot.BlipObjectUnknown.GetComponentInChildren<MeshRenderer>();
            }

            UpdateProperties();
        }

        /// <summary>
        /// Each call starts a separate coroutine, so fades can overlap. fadeGeneration decides
        /// which one restores the materials.
        /// </summary>
        public void FadeIn(float length)
        {
            StartCoroutine(FadeRoutine(false, length));
        }

        public void FadeOut(float length)
        {
            StartCoroutine(FadeRoutine(true, length));
        }

        void OnEnable()
        {
            // With no root assigned, the renderers are gathered from this object's own hierarchy.
            if(rootObject == null)
            {
                rootObject = gameObject;
            }

            propertyBlock = new MaterialPropertyBlock();

            UpdateCache();
        }

        void OnDrawGizmos()
        {
            // In edit mode only, the cache is refreshed on every gizmo draw, so hierarchy edits
            // show up without entering play mode.
            if (Application.isPlaying)
            {
                return;
            }

            if (rootObject != null)
            {
                UpdateCache();
            }
        }

        void OnDisable()
        {
            // Passing a null block removes this component's overrides. The properties list and
            // caches are kept for the next OnEnable.
            if (skinnedRendererCache != null)
            {
                foreach (var renderer in skinnedRendererCache)
                {
                    if (renderer != null)
                        renderer.SetPropertyBlock(null);
                }
            }

            if (meshRendererCache != null)
            {
                foreach (var renderer in meshRendererCache)
                {
                    if (renderer != null)
                        renderer.SetPropertyBlock(null);
                }
            }
        }

        IEnumerator FadeRoutine(bool fadeOut, float time)
        {
            var faderMaterial = new List<Material>();
            // The generation is captured before anything is swapped, so a fade started later makes
            // this one skip the restore.
            int generation = ++fadeGeneration;

            foreach (var mr in MeshRendererCache)
            {
                if (mr == null)
                    continue;
                // The copies are made from the recorded originals, not the current materials. A
                // fade started during another fade therefore copies the real materials, not the
                // earlier fade's stipple copies.
                Material[] originalMats = FadeOriginals(mr);
                var fadingMats = new Material[originalMats.Length];

                for (int i = 0; i < originalMats.Length; i++)
                {
                    // Empty material slots stay null in the copied array, so the slot layout
                    // matches the original.
                    if (originalMats[i] != null)
                    {
                        fadingMats[i] = new Material(originalMats[i]);
                        fadingMats[i].EnableKeyword("_STIPPLE_FADE");
                        faderMaterial.Add(fadingMats[i]);
                    }
                }
                mr.sharedMaterials = fadingMats;
            }

            foreach (var mr in SkinnedRendererCache)
            {
                Material[] originalMats = FadeOriginals(mr);
                var fadingMats = new Material[originalMats.Length];
                
                for (int i = 0; i < originalMats.Length; i++)
                {
                    if (originalMats[i] != null)
                    {
                        fadingMats[i] = new Material(originalMats[i]);
                        fadingMats[i].EnableKeyword("_STIPPLE_FADE");
                        faderMaterial.Add(fadingMats[i]);
                    }
                }
                mr.sharedMaterials = fadingMats;
            }

            float startValue = (fadeOut) ? 1 : 0;
            float endValue = (fadeOut) ? 0 : 1;
            // Fading out runs alpha from 1 to 0. Fading in runs it from 0 to 1.
            var fadeProp = new PropertySetting("_StippleAlpha", startValue);

            AddProperty(ref fadeProp);
            UpdateProperties();

            // Waits one frame so the first stipple value is applied before the timing starts.
            yield return null;
            float timeElapsed = 0;

            while (timeElapsed < time)
            {
                // With time 2 and 0.5 s elapsed, the lerp value is 0.25, so a fade-out sets 0.75.
                // If time is zero or less, the loop is skipped.
                float lerpVal = timeElapsed / time;
                fadeProp.PropertyFloat = Mathf.Lerp(startValue, endValue, lerpVal);

                UpdateProperties();

                timeElapsed += Time.deltaTime;
                yield return null;
            }

            // After a fade-out, the renderers are switched off, so they stay hidden once the
            // original materials come back.
            if (fadeOut)
            {
                foreach (var mr in MeshRendererCache)
                {
                    if (mr != null)
                        mr.enabled = false;
                }

                foreach (var mr in SkinnedRendererCache)
                {
                    if (mr != null)
                        mr.enabled = false;
                }
            }

            // Once the setting is removed, the block no longer overrides _StippleAlpha.
            RemoveProperty(ref fadeProp);

            // Restores the renderers swapped by fades. A fade taken over by a later fade leaves
            // restoring to that later fade.
            if (generation == fadeGeneration)
            {
                // Destroyed renderers are skipped. Clearing the map lets the next fade record
                // fresh originals.
                foreach (var pair in fadeOriginals)
                {
                    if (pair.Key != null)
                        pair.Key.sharedMaterials = pair.Value;
                }
                fadeOriginals.Clear();
            }

            // Each fade destroys only the copies it made. By now its renderers hold either the
            // originals or a later fade's copies.
            for (int i = 0; i < faderMaterial.Count; i++)
            {
                Destroy(faderMaterial[i]);
            }

            faderMaterial.Clear();
        }

        /// <summary>
        /// The renderer's materials from before any running fade swapped them, recorded at the
        /// first fade that swaps them.
        /// </summary>
        Material[] FadeOriginals(Renderer mr)
        {
            Material[] originalMats;
            // Keyed by renderer, so a second overlapping fade gets the array recorded by the first
            // fade.
            if (!fadeOriginals.TryGetValue(mr, out originalMats))
            {
                originalMats = mr.sharedMaterials;
                fadeOriginals[mr] = originalMats;
            }
            return originalMats;
        }
    }
}
