using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// The combat view's firing arcs around the selected unit and its lines of fire to targets,
    /// plus the arc maths that jumps, mortars and indirect missiles share. It keeps what should be
    /// shown; the lines themselves are drawn by the engine.
    /// </summary>
    public class WeaponRangeIndicators : MonoBehaviour
    {
        private static WeaponRangeIndicators instance;

        /// <summary>The scene's indicators; made on a new object the first time one is needed.</summary>
        public static WeaponRangeIndicators Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("WeaponRangeIndicators").AddComponent<WeaponRangeIndicators>();
                }
                return instance;
            }
        }

        // Line colours by state, settable by name from the debug console.
        public Color LOSInRange = Color.red;
        public Color LOSOutOfRange = Color.grey;
        public Color LOSUnlockedTarget = Color.yellow;
        public Color LOSLockedTarget = Color.red;
        public Color LOSMultiTargetKBSelection = Color.white;
        public Color LOSBlocked = Color.black;

        // Arc settings for indirect fire and for jumps.
        public int IndirectFireMaxPoints = 32;
        public float IndirectFireMinArcHeight = 30f;
        public float IndirectFireBuffer = 10f;
        public float IndirectFireMaxArcHeight = 400f;
        public float IndirectFireCheckFreq = 5f;
        public int MechJumpPoints = 32;
        public float MechJumpBuffer = 5f;
        public float MechJumpMaxArcHeight = 200f;
        public float MechJumpCheckFreq = 5f;

        /// <summary>One line of fire: to whom, and in which colour.</summary>
        public struct TargetLine
        {
            public ICombatant target;
            public Color color;
        }

        public bool FiringArcsVisible { get; private set; }
        public AbstractActor ArcActor { get; private set; }
        public Vector3 ArcPosition { get; private set; }
        public Quaternion ArcRotation { get; private set; } = Quaternion.identity;
        public readonly List<TargetLine> TargetLines = new List<TargetLine>();

        protected void Awake()
        {
            instance = this;
        }

        protected void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>Arcs follow the actor as it stands now.</summary>
        public void RefreshFiringArcs(AbstractActor actor)
        {
            ArcActor = actor;
            if (actor != null)
            {
                UpdateFiringArcs(actor.CurrentPosition, actor.CurrentRotation);
            }
        }

        public void UpdateFiringArcs(Vector3 position, Quaternion rotation)
        {
            ArcPosition = position;
            ArcRotation = rotation;
        }

        public void ShowFiringArcs()
        {
            FiringArcsVisible = ArcActor != null;
        }

        public void HideFiringArcs()
        {
            FiringArcsVisible = false;
        }

        public void HideTargetingLines(CombatGameState combat)
        {
            TargetLines.Clear();
        }

        /// <summary>
        /// Lines from where the actor would stand: to the chosen target (or, for multi-target and
        /// melee, to every chosen target), else to every detected enemy, coloured by whether the
        /// longest-range weapon could fire on it from there.
        /// </summary>
        public void UpdateTargetingLines(AbstractActor actor, Vector3 position, Quaternion rotation, bool isPositionLocked, ICombatant targetedActor, bool useMultiTargetLines, List<ICombatant> lockedTargets, bool isMelee)
        {
            TargetLines.Clear();
            if (actor == null)
            {
                return;
            }
            if (useMultiTargetLines || isMelee)
            {
                foreach (ICombatant target in lockedTargets)
                {
                    AddLine(target, target == targetedActor ? LOSMultiTargetKBSelection : LOSLockedTarget);
                }
                if (targetedActor != null && !lockedTargets.Contains(targetedActor))
                {
                    AddLine(targetedActor, LOSUnlockedTarget);
                }
                return;
            }
            if (targetedActor != null)
            {
                AddLine(targetedActor, isPositionLocked ? LOSLockedTarget : LOSUnlockedTarget);
                return;
            }
            Weapon weapon = actor.GetLongestRangeWeapon(true);
            foreach (AbstractActor enemy in actor.GetDetectedEnemyUnits())
            {
                if (enemy.IsDead)
                {
                    continue;
                }
                bool canFire = weapon != null && actor.HasLOFToTargetUnit(enemy, weapon.MaxRange, position, rotation, weapon.IndirectFireCapable);
                AddLine(enemy, canFire ? LOSInRange : LOSOutOfRange);
            }
        }

        void AddLine(ICombatant target, Color color)
        {
            if (target != null)
            {
                TargetLines.Add(new TargetLine { target = target, color = color });
            }
        }

        /// <summary>
        /// Points of a parabola from start to end that clears the terrain and buildings by
        /// `buffer`: the apex starts at minArcHeight above the higher end and is raised step by step
        /// until the path is clear, but never above maxArcHeight. The ground is sampled every
        /// checkFreq metres along the way.
        /// </summary>
        public static Vector3[] GetPointsForArcDodgeBuildings(int numPoints, float minArcHeight, Vector3 start, Vector3 end, MapMetaData mapMetaData, float buffer, float maxArcHeight, float checkFreq, bool debugDraw)
        {
            numPoints = Mathf.Max(2, numPoints);
            float distance = Vector3.Distance(new Vector3(start.x, 0f, start.z), new Vector3(end.x, 0f, end.z));
            int samples = Mathf.Max(2, Mathf.CeilToInt(distance / Mathf.Max(0.01f, checkFreq)));
            float step = Mathf.Max(1f, checkFreq);
            float height = minArcHeight;
            while (height < maxArcHeight && mapMetaData != null && !ArcClears(start, end, height, samples, mapMetaData, buffer))
            {
                height = Mathf.Min(maxArcHeight, height + step);
            }
            Vector3[] points = new Vector3[numPoints];
            for (int i = 0; i < numPoints; i++)
            {
                points[i] = PointOnArc(start, end, height, i / (float)(numPoints - 1));
            }
            return points;
        }

        static bool ArcClears(Vector3 start, Vector3 end, float height, int samples, MapMetaData mapMetaData, float buffer)
        {
            // The ends themselves sit on the ground, so only the inner samples are checked.
            for (int i = 1; i < samples; i++)
            {
                Vector3 p = PointOnArc(start, end, height, i / (float)samples);
                if (mapMetaData.IsWithinBounds(p) && p.y < mapMetaData.GetLerpedHeightAt(p) + buffer)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Straight from start to end, lifted by a parabola that peaks `height` above the higher end.</summary>
        static Vector3 PointOnArc(Vector3 start, Vector3 end, float height, float t)
        {
            Vector3 p = Vector3.Lerp(start, end, t);
            float top = Mathf.Max(start.y, end.y) + height;
            float lift = top - Mathf.Lerp(start.y, end.y, 0.5f);
            p.y += 4f * lift * t * (1f - t);
            return p;
        }
    }
}
