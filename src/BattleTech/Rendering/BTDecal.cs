/*
 * Draws box-shaped decals in batches: each BTDecal registers itself with the static
 * DecalController, which groups decals by material and writes instanced draw calls into a command
 * buffer. Each decal's own MeshFilter holds a cube mesh that has vertices but no triangles, and
 * its renderer has no materials, so the object draws nothing itself. Its renderer's visibility
 * callbacks, together with OnEnable and OnDisable, add it to the controller or remove it.
 * ProcessCommandBuffer orders materials by their _Priority value and sorts and de-duplicates each
 * material's list once after new decals arrive. It then draws the visible decals with the full
 * cube mesh in chunks of at most MaxInstances, sending a matrix and a sheet/alpha vector for each
 * instance. Inspector edits only set a dirty flag, and Update uses that flag to refresh the cached
 * values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

using Debug = UnityEngine.Debug;

namespace BattleTech.Rendering
{
	[ExecuteInEditMode]
	public class BTDecal : MonoBehaviour, IComparable
	{
		#region Fields
		/// <summary>
		/// Assigned to the renderer's sharedMaterials in SetStates, so the renderer keeps no
		/// materials of its own.
		/// </summary>
		private static Material[] nullMaterial = new Material[0];
		/// <summary>
		/// Applied to both the filter and the renderer in SetStates, so they stay hidden in the
		/// inspector.
		/// </summary>
		private static HideFlags hideFlags = HideFlags.HideInInspector;
		[SerializeField] Material decalMaterial;
		[SerializeField] MaterialPropertyBlock decalPropertyBlock;
		[SerializeField] MeshFilter decalMeshFilter;
		[SerializeField] MeshRenderer decalMeshRenderer;
		/// <summary>
		/// Copied into the z component of this decal's instance vector each time the instanced path
		/// builds a batch.
		/// </summary>
		public float alpha = 1;
		/// <summary>
		/// Lower values sort earlier in CompareTo, and equal values fall back to the instance ID.
		/// </summary>
		public int priority = 100;
		/// <summary>
		/// True while this decal is registered with DecalController; it stops DecalVisible and
		/// DecalInvisible from adding or removing the decal twice.
		/// </summary>
		protected bool isVisible;
		[NonSerialized]public bool useSheet;
		public int sheetXCoord;
		public int sheetYCoord;
		/// <summary>
		/// Cached world matrix for instanced drawing; ProcessCommandBuffer refreshes it only when
		/// transform.hasChanged is set.
		/// </summary>
		internal Matrix4x4 trsMatrix;

		private bool m_dirty = false;
		#endregion

		#region Properties

		/// <summary>
		/// Reads through the renderer, so SetupComponents must have run before this is used.
		/// </summary>
		public Matrix4x4 worldToLocalMatrix { get { return decalMeshRenderer.worldToLocalMatrix; } }
		public Matrix4x4 localToWorldMatrix { get { return decalMeshRenderer.localToWorldMatrix; } }
		/// <summary>
		/// x and y hold the sheet coordinates and z and w are zero; the instanced path copies this
		/// vector and puts alpha into the copy's z.
		/// </summary>
		public Vector4 sheetCoords { get; private set; }

		public Material DecalMaterial
		{
			get { return decalMaterial; }
			// Registration is dropped and then, if the new material is non-null and the renderer
			// is visible, redone so the decal is filed under the new material key;
			// ProcessCommandBuffer also moves any listed decal whose material no longer matches
			// its list.
			set
			{
				decalMaterial = value;
				DecalInvisible();
				if (value != null && decalMeshRenderer.isVisible)
				{
					DecalVisible();
				}
			}
		}

		public MaterialPropertyBlock DecalPropertyBlock
		{
			get
			{
				// Created lazily, so this getter never returns null.
				if (decalPropertyBlock == null)
				{
					decalPropertyBlock = new MaterialPropertyBlock();
				}
				return decalPropertyBlock;
			}
			set
			{
				decalPropertyBlock = value;
			}
		}

		public bool IsVisible
		{
			get
			{
				return isVisible;
			}
		}
		#endregion


		#region Functions

		/// <summary>
		/// Shader property IDs are resolved once so that per-frame calls avoid string lookups.
		/// </summary>
		private static class Uniforms
		{
			internal static readonly int _BT_DecalSheet = Shader.PropertyToID("_BT_DecalSheet");
			internal static readonly int _BT_DecalAlpha = Shader.PropertyToID("_BT_DecalAlpha");
			internal static readonly int _SheetXCoord = Shader.PropertyToID("_SheetXCoord");
			internal static readonly int _SheetYCoord = Shader.PropertyToID("_SheetYCoord");
			internal static readonly int _Priority = Shader.PropertyToID("_Priority");
			internal static readonly int _BT_WorldToObject = Shader.PropertyToID("_BT_WorldToObject");
		}

		/// <summary>
		/// The empty mesh gives each decal's renderer unit-cube bounds without any geometry, and
		/// the full mesh is what the controller actually draws.
		/// </summary>
		public static class DecalMesh
		{
			private static Mesh decalMeshEmpty;
			private static Mesh decalMeshFull;

			public static Mesh DecalMeshEmpty
			{
				get
				{
					if (decalMeshEmpty == null)
					{
						decalMeshEmpty = CreateMesh(false);
					}
					return decalMeshEmpty;
				}
			}

			public static Mesh DecalMeshFull
			{
				get
				{
					if (decalMeshFull == null)
					{
						decalMeshFull = CreateMesh(true);
					}
					return decalMeshFull;
				}
			}

			/// <summary>
			/// Creates a cube mesh with inward facing surface normals
			/// </summary>
			/// <returns>The cube.</returns>
			private static Mesh CreateMesh(bool HasTriangles)
			{
				Mesh mesh = new Mesh();
				mesh.Clear();

				//define vertices
				Vector3 p0 = new Vector3(-0.5f, -0.5f, 0.5f);
				Vector3 p1 = new Vector3(0.5f, -0.5f, 0.5f);
				Vector3 p2 = new Vector3(0.5f, -0.5f, -0.5f);
				Vector3 p3 = new Vector3(-0.5f, -0.5f, -0.5f);
				Vector3 p4 = new Vector3(-0.5f, 0.5f, 0.5f);
				Vector3 p5 = new Vector3(0.5f, 0.5f, 0.5f);
				Vector3 p6 = new Vector3(0.5f, 0.5f, -0.5f);
				Vector3 p7 = new Vector3(-0.5f, 0.5f, -0.5f);

				// Four vertices per face, with faces in the listed order, so face k owns indices
				// 4k to 4k+3 and can carry its own UVs.
				Vector3[] vertices = new Vector3[] {
					// Bottom
					p0, p1, p2, p3,

					// Left
					p7, p4, p0, p3,

					// Front
					p4, p5, p1, p0,

					// Back
					p6, p7, p3, p2,

					// Right
					p5, p6, p2, p1,

					// Top
					p7, p6, p5, p4
				};

				//define uv coordinates
				var uv0 = new Vector2(0, 0);
				var uv1 = new Vector2(1f, 0);
				var uv2 = new Vector2(0, 1f);
				var uv3 = new Vector2(1f, 1f);

				// Each face repeats the same UV order, so every face maps the whole 0 to 1 square.
				Vector2[] uv = new Vector2[] {
					uv3, uv2, uv0, uv1,
					uv3, uv2, uv0, uv1,
					uv3, uv2, uv0, uv1,
					uv3, uv2, uv0, uv1,
					uv3, uv2, uv0, uv1,
					uv3, uv2, uv0, uv1
				};

				//assign mesh
				mesh.vertices = vertices;

				//define triangles
				if (HasTriangles)
				{
					// Two triangles per face, both starting at the face's last vertex; for
					// example, Left uses 7,5,4 and 7,6,5 to cover vertices 4 to 7.
					int[] triangles = new int[] {
						// Bottom
						3, 1, 0, 3, 2, 1,			

						// Left
						7, 5, 4,
						7, 6, 5,
					
						// Front
						11, 9, 8,
						11, 10, 9,

						// Back
						15, 13, 12,
						15, 14, 13,

						// Right
						19, 17, 16,
						19, 18, 17,	

						// Top
						23, 21, 20,
						23, 22, 21,
					};
					mesh.triangles = triangles;
				}
				else
				{
					mesh.triangles = null;
				}

				mesh.uv = uv;
				// Bounds come from the vertices, so the mesh without triangles still gets
				// unit-cube bounds centred on the origin.
				mesh.RecalculateBounds();

				mesh.name = "Decal Mesh";
				if (HasTriangles)
                {
					mesh.name += " Full";
				}
				return mesh;
			}

		}
		#endregion

		#region Messages

		/// <summary>
		/// Skips SetStates, so the mesh, materials and renderer settings are not reset when the
		/// decal is enabled or edited.
		/// </summary>
		protected void SetupDecal_Lite()
		{
			SetupComponents();
			SetupPropertyBlock();
		}

		protected void SetupDecal()
		{
			SetupComponents();
			SetStates();
			SetupPropertyBlock();
		}

		/// <summary>
		/// Needs SetupComponents to have run first, because its read of DecalPropertyBlock creates
		/// the block; this block is used only by the per-decal DrawMesh path, while instanced
		/// batches carry sheet coordinates in _BT_DecalSheet.
		/// </summary>
		protected void SetupPropertyBlock()
		{
			if (decalMaterial != null && decalMaterial.IsKeywordEnabled("_TEXTURE_SHEET"))
			{
				decalPropertyBlock.SetFloat(Uniforms._SheetXCoord, sheetXCoord);
				decalPropertyBlock.SetFloat(Uniforms._SheetYCoord, sheetYCoord);
			}
		}

		/// <summary>
		/// Reuses components already on the GameObject and adds only missing ones; the result is
		/// true whenever either cached field was null on entry, even if an existing component was
		/// found.
		/// </summary>
		private bool SetupComponents()
		{
			bool addedComponent = false;

			if (decalMeshFilter == null)
			{
				addedComponent = true;
				decalMeshFilter = gameObject.GetComponent<MeshFilter>();
			}
			if (decalMeshFilter == null)
			{
				addedComponent = true;
				decalMeshFilter = gameObject.AddComponent<MeshFilter>();
			}
			if (decalMeshRenderer == null)
			{
				addedComponent = true;
				decalMeshRenderer = gameObject.GetComponent<MeshRenderer>();
			}
			if (decalMeshRenderer == null)
			{
				addedComponent = true;
				decalMeshRenderer = gameObject.AddComponent<MeshRenderer>();
			}
			if (DecalPropertyBlock == null)
			{
				DecalPropertyBlock = new MaterialPropertyBlock();
			}
			return addedComponent;
		}

		/// <summary>
		/// Turns off shadows and probes and strips the renderer's materials, so the decal is only
		/// ever drawn by the controller; instancing is enabled on the material because the
		/// instanced draw needs it.
		/// </summary>
		private void SetStates()
		{
			decalMeshFilter.sharedMesh = DecalMesh.DecalMeshEmpty;
			decalMeshFilter.hideFlags = hideFlags;

			decalMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
			decalMeshRenderer.receiveShadows = false;
			decalMeshRenderer.lightProbeUsage = LightProbeUsage.Off;
			decalMeshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;

			decalMeshRenderer.hideFlags = hideFlags;

			decalMeshRenderer.sharedMaterial = null;
			decalMeshRenderer.sharedMaterials = nullMaterial;

			if (decalMaterial != null)
			{
				decalMaterial.enableInstancing = true;
			}
			else
			{
				Debug.LogWarning(gameObject + " Decal has a null material, will not be drawn!", gameObject);
			}
		}

		/// <summary>
		/// The empty mesh is put back first in case it was swapped; sheetCoords and the matrix are
		/// captured before AddDecal, so the controller starts with current values.
		/// </summary>
		protected virtual void DecalVisible()
		{
			if (decalMeshFilter.sharedMesh != DecalMesh.DecalMeshEmpty)
			{
				decalMeshFilter.sharedMesh = DecalMesh.DecalMeshEmpty;
			}
			if (isVisible)
			{
				return;
			}
			isVisible = true;
			sheetCoords = new Vector4(sheetXCoord, sheetYCoord, 0, 0);
			trsMatrix = transform.localToWorldMatrix;
			DecalController.AddDecal(this);
		}

		protected virtual void DecalInvisible()
		{
			if (isVisible == false)
			{
				return;
			}
			isVisible = false;
			DecalController.RemoveDecal(this);
		}

		private void Start()
		{
			// Cleared before the full setup so that a later visibility callback registers the
			// decal again.
			isVisible = false;
			SetupDecal();
			sheetCoords = new Vector4(sheetXCoord, sheetYCoord, 0, 0);
			trsMatrix = transform.localToWorldMatrix;
		}

		/// <summary>
		/// Unity calls this before Start on first activation, so only the lite setup runs here; a
		/// renderer that is already visible is registered at once.
		/// </summary>
		private void OnEnable()
		{
			SetupDecal_Lite();
			if (decalMeshRenderer.isVisible)
			{
				DecalVisible();
			}
			sheetCoords = new Vector4(sheetXCoord, sheetYCoord, 0, 0);
			trsMatrix = transform.localToWorldMatrix;
		}

		private void OnBecameVisible()
		{
			DecalVisible();
		}

		private void OnBecameInvisible()
		{
			DecalInvisible();
		}

		private void OnDisable()
		{
			DecalInvisible();
			// Clearing drops the sheet coordinates; OnEnable writes them back through
			// SetupPropertyBlock.
			if (decalPropertyBlock != null)
			{
				decalPropertyBlock.Clear();
            }
		}

		/// <summary>
		/// Draws nothing when the decal's centre lies outside the current camera's viewport or more
		/// than 400 units away; the fill alpha is 0.1 when selected and 0 otherwise, and the
		/// wireframe alpha is 0.15 or 0.05.
		/// </summary>
		private void DrawGizmo(bool selected)
		{
			var decalController = Camera.current;
			var vPoint = decalController.WorldToViewportPoint(transform.position);
			
			if (vPoint.x > 1 || vPoint.x < 0 || vPoint.y > 1 || vPoint.y < 0)
			{
				return;
			}
			if (Vector3.Distance(decalController.transform.position, transform.position) > 400)
			{
				return;
			}
				
			var oldColor = new Color(0.7f, 0.7f, 0.7f, 1f);
			oldColor.a = selected ? 0.1f : 0.0f;
			Gizmos.color = oldColor;
			Gizmos.matrix = transform.localToWorldMatrix;
			Gizmos.DrawCube(Vector3.zero, Vector3.one);
			oldColor.a = selected ? 0.15f : 0.05f;
			Gizmos.color = oldColor;
			Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
		}

		public void OnDrawGizmos()
		{
			DrawGizmo(false);
		}

		public virtual void OnDrawGizmosSelected()
		{
			DrawGizmo(true);
		}

		private void OnValidate()
		{
			// Only flags the change; Update, which ExecuteInEditMode also runs in the editor, does
			// the work on the next frame.
			m_dirty = true;
		}

		private void Update()
		{
			if (m_dirty)
			{
				OnDirty();
				m_dirty = false;
			}
		}

		/// <summary>
		/// Refreshes the cached coordinates and matrix that the controller reads, and in the editor
		/// re-sorts all lists so priority edits take effect.
		/// </summary>
		private void OnDirty()
		{
			SetupDecal_Lite();
			sheetCoords = new Vector4(sheetXCoord, sheetYCoord, 0, 0);
			trsMatrix = transform.localToWorldMatrix;
			if (Application.isEditor)
			{
				DecalController.SortList();
			}
		}

		#endregion

		#region IComparable 

		/// <summary>
		/// For example, with this priority 100 and the other 50 the result is 1, so the priority-50
		/// decal comes first; the instance ID breaks ties, so 0 comes back only for the same
		/// object, which puts duplicates next to each other after a sort.
		/// </summary>
		public int CompareTo(object obj)
		{
			BTDecal otherDecal = obj as BTDecal;

			//If we're higher in the priority list, come earlier
			if (otherDecal.priority < priority)
			{
				return 1;
			}
			else if (otherDecal.priority > priority)
			{
				return -1;
			}
			
			//if same priority just use the Instance ID for a sorting mechanism
			var instID = this.GetInstanceID();
			var otherInstID = otherDecal.GetInstanceID();
			if(otherInstID < instID)
            {
				return 1;
            }
			else if(otherInstID > instID)
            {
				return -1;
            }
			return 0;
		}
		#endregion

		#region Decal Classes

		public static class DecalController
		{

			//store list of decals sorted by material
			static ZENVORIA.Collections.Generic.FastList<BTDecal> decalList = new ZENVORIA.Collections.Generic.FastList<BTDecal>(300);
			/// <summary>
			/// Keyed by material; a list may hold duplicate entries until ProcessCommandBuffer
			/// sorts and de-duplicates it.
			/// </summary>
			static Dictionary<Material, List<BTDecal>> decalDict = new Dictionary<Material, List<BTDecal>>();

			//scratch arrays
			static int MaxInstances
			{
				get
				{
					// This also caps batch size; the scratch arrays below are sized from it once,
					// when the class first initializes.
					if (SystemInfo.graphicsDeviceType == GraphicsDeviceType.OpenGLES3 || SystemInfo.graphicsDeviceType == GraphicsDeviceType.OpenGLCore)
						return 125;
					else
						return 500;
				}
			}

			static Matrix4x4[] scratchTrs = new Matrix4x4[MaxInstances];
			static Vector4[] scratchVectors = new Vector4[MaxInstances];
			/// <summary>
			/// Shared by every batch and cleared before each one is filled.
			/// </summary>
			static MaterialPropertyBlock scratchMPB = new MaterialPropertyBlock();

			/// <summary>
			/// Holds one entry per material ever added, in draw order; entries are not removed when
			/// a material's list empties, so ProcessCommandBuffer skips materials missing from
			/// decalDict.
			/// </summary>
			static List<MaterialSort> matSortList = new List<MaterialSort>();
			/// <summary>
			/// Materials whose lists gained decals since they were last sorted.
			/// </summary>
			static List<Material> decalSortList = new List<Material>();

			public static void ClearDecalData()
			{
				foreach (var decalSet in decalDict)
				{
					decalSet.Value.Clear();
				}
				decalDict.Clear();
			}

			public static void DebugDecalData()
			{
				Debug.Log(decalDict);
			}

			internal static void AddDecal(BTDecal decal)
			{
				if (decal.decalMaterial == null)	//We don't have a decal Material and thus don't fit here!
				{
					return;
				}
				List<BTDecal> decalSet;
				// A new list is needed after RemoveDecal dropped the key, but the material may
				// still have a MaterialSort entry, hence the scan.
				if (!decalDict.TryGetValue(decal.decalMaterial, out decalSet))
				{
					decalSet = new List<BTDecal>();
					decalDict.Add(decal.decalMaterial, decalSet);
					var add = true;
					for(int i = 0; i < matSortList.Count; i++)
                    {
						if(matSortList[i].material == decal.decalMaterial)
                        {
							add = false;
							break;
                        }
                    }
					if (add)
                    {
						matSortList.Add(new MaterialSort(decal.decalMaterial));
                    }
				}
				// Appended without a duplicate check; the pending sort removes adjacent repeats.
				decalSet.Add(decal);
				if (!decalSortList.Contains(decal.decalMaterial))
				{
					decalSortList.Add(decal.decalMaterial);
				}
			}

			internal static void RemoveDecal(BTDecal decal)
			{
				if (decal.decalMaterial == null)
				{
					return;
				}
				List<BTDecal> decalSet;
				// Removes only the first matching entry; an empty list loses its key, so the next
				// AddDecal creates a fresh list.
				if (decalDict.TryGetValue(decal.decalMaterial, out decalSet))
				{
					decalSet.Remove(decal);
					if (decalSet.Count == 0)
					{
						decalDict.Remove(decal.decalMaterial);
					}
				}
			}

			public static void SortList()
            {
				foreach(var decalset in decalDict)
                {
					decalset.Value.Sort();
                }
				matSortList.Sort();
				// Keeps the last of each run of equal materials; for example, [A, A, B] drops the
				// element at 0, then compares A with B and stops.
				for(int m = 0; m < matSortList.Count - 1; )
                {
					if(matSortList[m].material == matSortList[m+1].material)
                    {
						matSortList.RemoveAt(m);
                    }
					else
                    {
						m += 1;
                    }
                }
            }

			public static void ClearStaticData()
			{
				ClearDecalData();
				decalList.Clear();
				if (matSortList != null)
				{
					matSortList.Clear();
				}
			}

			/// <summary>
			/// True only when the material has _EmissiveOnly and its value is above zero.
			/// </summary>
			public static bool CheckEmissiveOnly(Material material)
            {
				if (material.HasProperty("_EmissiveOnly"))
				{
					if (material.GetFloat("_EmissiveOnly") > 0)
					{
						return true;
					}
					else return false;
				}
				else return false;
			}


			public static void ProcessCommandBuffer(CommandBuffer buf, Camera camera)
			{
				//Process Decals
				for (int i = 0; i < decalList.Count; i++)
				{
					var decal = decalList[i];
					if (!decal.IsVisible || decal == null)
					{
						decalList.Remove(decal);
						continue;
					}

					if (decal.IsVisible && decal.DecalMaterial != null)
					{
						// A pass of -1 draws every pass of the shader when emission is on;
						// otherwise only pass 0 is drawn.
						int pass = decal.DecalMaterial.IsKeywordEnabled("_EMISSION") ? -1 : 0;		//-1: shader builtin find
						buf.DrawMesh(DecalMesh.DecalMeshFull, decal.transform.localToWorldMatrix, decal.DecalMaterial, 0, pass, decal.DecalPropertyBlock);
					}
				}

				//Process Clustered Decals
				if ((Application.isEditor && !Application.isPlaying) || decalSortList.Count > 0)
                {
					matSortList.Sort();
                }
				var currentCameraPos = camera.transform.position;
				for (int i = 0; i < matSortList.Count; i++)
				{
					var material = matSortList[i].material;
					if (decalDict.ContainsKey(material))
					{
						//if we're not sorted, sort
						if (decalSortList.Contains(material))
						{
							decalDict[material].Sort();
							for (int m = 0; m < decalDict[material].Count - 1; )
							{
								if (decalDict[material][m] == decalDict[material][m + 1] || decalDict[material][m] == null)
								{
									decalDict[material].RemoveAt(m);
								}
								else
								{
									m++;
								}
							}
							decalSortList.Remove(material);
						}

						var decalSet = decalDict[material];
						int instanceCount = 0;

						for (int d = 0; d < decalSet.Count; d++)
						{
							if (decalSet[d].IsVisible)
							{
								//update matrix
								var currDecal = decalSet[d].transform;
								// The flag is reset here, so the cached matrix is reused until the
								// transform moves again.
								if (currDecal.hasChanged)
								{
									decalSet[d].trsMatrix = currDecal.localToWorldMatrix;
									currDecal.hasChanged = false;
								}
								
								//send off
								scratchTrs[instanceCount] = decalSet[d].trsMatrix;
								scratchVectors[instanceCount] = decalSet[d].sheetCoords;
								// For example, sheet (1, 0) with alpha 0.4 gives the instance
								// vector (1, 0, 0.4, 0).
								scratchVectors[instanceCount].z = decalSet[d].alpha;
								instanceCount += 1;
							}
							// A decal whose material changed moves to its new material's list; d
							// is decremented so the element that slid into slot d is read next.
							if (decalSet[d].decalMaterial != material)
							{
								var currDecal = decalSet[d];
								decalSet.RemoveAt(d);
								AddDecal(currDecal);
								d--;
							}
							// A batch is flushed when it fills or at the end of the list; with a
							// limit of 125 and 300 visible decals, the batches are 125, 125 and
							// 50.
							if (instanceCount == MaxInstances || d == decalSet.Count - 1)
							{
								scratchMPB.Clear();
								scratchMPB.SetVectorArray(Uniforms._BT_DecalSheet, scratchVectors);
								//if we are emissive only, skip the first part
								if (!CheckEmissiveOnly(material))
								{
									// Pass 0 is the main decal pass, which emissive-only materials
									// skip.
									buf.DrawMeshInstanced(DecalMesh.DecalMeshFull, 0, material, 0, scratchTrs, instanceCount, scratchMPB);
								}
								//if material uses emission, draw night light stuff
								if (material.IsKeywordEnabled("_EMISSION"))
								{
									// While the current mood has night lights off, materials with
									// _NightLight equal to 1 skip the emissive pass, and their
									// batch is discarded.
									if (Mood.MoodController.HasInstance && !Mood.MoodController.Instance.CurrentMood.sunlight.nightLights)
									{
										if (material.GetFloat("_NightLight") == 1)
										{
											instanceCount = 0;
											continue;
										}
									}
									buf.DrawMeshInstanced(DecalMesh.DecalMeshFull, 0, material, 1, scratchTrs, instanceCount, scratchMPB);
								}
								instanceCount = 0;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Orders materials for drawing; the cached priority is set at construction, but CompareTo
		/// reads _Priority from the material each time, so edits apply on the next sort.
		/// </summary>
		internal class MaterialSort : IComparable
		{
			internal Material material;
			internal float priority;
			internal MaterialSort(Material mat)
			{
				material = mat;
				UpdatePriority();
			}

			internal void UpdatePriority()
			{
				priority = material.GetFloat(Uniforms._Priority);
			}

			public int CompareTo(object obj)
			{
				MaterialSort otherMat = obj as MaterialSort;

				// For example, _Priority 2 against 1 returns 1, so the priority-1 material draws
				// first; ties fall back to the material's instance ID.
				var clusterMat = this.material.GetFloat(Uniforms._Priority);
				var otherClusterMat = otherMat.material.GetFloat(Uniforms._Priority);

				//If we're higher in the priority list, come earlier
				if (otherClusterMat < clusterMat)
				{
					return 1;
				}
				else if (otherClusterMat > clusterMat)
				{
					return -1;
				}
				
				//if same priority just use the Instance ID for a sorting mechanism
				var instID = this.material.GetInstanceID();
				var otherInstID = otherMat.material.GetInstanceID();
				if(otherInstID < instID)
                {
					return 1;
                }
				else if(otherInstID > instID)
                {
					return -1;
                }
				return 0;

			}
		}

		#endregion
	}
}
