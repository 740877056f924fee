using System;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Nav;

namespace BattleTech
{
    /// <summary>
    /// The jump graph of the campaign: one node per star system, linked to every system within
    /// the jump range. Plans routes, prices them (days and C-Bills) and hands the chosen route to
    /// the sim for travel.
    /// </summary>
    public class Starmap : MonoBehaviour
    {
        private SimGameState sim;
        private readonly Dictionary<string, StarSystemNode> nodes = new Dictionary<string, StarSystemNode>();
        private List<StarSystemNode> plannedPath;

        public StarmapRenderer Screen { get; private set; }
        public StarSystemNode CurPlanet { get; private set; }
        public StarSystemNode CurSelected { get; private set; }
        public StarSystemNode Destination { get; private set; }
        public List<StarSystemNode> ActivePath { get; private set; }
        public int ProjectedTravelCost { get; private set; }
        public int ProjectedTravelTime { get; private set; }
        public Vector2 MapOffset { get; private set; }
        public Vector2 MapSize { get; private set; }

        public IEnumerable<StarSystemNode> Nodes { get { return nodes.Values; } }

        /// <summary>
        /// Builds the graph from the sim's systems. Cost of entering a node is the drive's
        /// recharge time there (shorter at fuelling stations).
        /// </summary>
        public void PopulateMap(SimGameState simGame)
        {
            sim = simGame;
            nodes.Clear();
            if (sim.CameraController != null)
            {
                Screen = sim.CameraController.StarmapScreen;
            }
            if (Screen == null)
            {
                Screen = gameObject.GetComponent<StarmapRenderer>() ?? gameObject.AddComponent<StarmapRenderer>();
            }
            TravelConstantsDef travel = sim.Constants.Travel;
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 max = new Vector2(float.MinValue, float.MinValue);
            int index = 0;
            foreach (StarSystem system in sim.StarSystems)
            {
                int cost = system.Def.FuelingStation ? travel.FuelStationFuelTime : travel.DefaultFuelTime;
                nodes[system.ID] = new StarSystemNode(this, system, cost, index++);
                min = Vector2.Min(min, new Vector2(system.Def.Position.x, system.Def.Position.y));
                max = Vector2.Max(max, new Vector2(system.Def.Position.x, system.Def.Position.y));
            }
            MapOffset = nodes.Count > 0 ? -min : Vector2.zero;
            MapSize = nodes.Count > 0 ? Vector2.Max(max - min, Vector2.one) : Vector2.one;
            float maxJump = travel.MaxJumpDistance;
            foreach (StarSystemNode a in nodes.Values)
            {
                foreach (StarSystemNode b in nodes.Values)
                {
                    if (a != b && Vector2.Distance(new Vector2(a.Position.x, a.Position.y), new Vector2(b.Position.x, b.Position.y)) <= maxJump)
                    {
                        a.AdjacentSystems.Add(b);
                    }
                }
            }
            CurPlanet = sim.CurSystem != null ? GetSystemByID(sim.CurSystem.ID) : null;
            CurSelected = CurPlanet;
        }

        public StarSystemNode GetSystemByID(string id)
        {
            StarSystemNode node;
            nodes.TryGetValue(id ?? string.Empty, out node);
            return node;
        }

        /// <summary>
        /// A system is reachable when the company meets its travel requirements.
        /// </summary>
        public bool CanTravelToNode(StarSystemNode node, bool logFailures)
        {
            if (node == null)
            {
                return false;
            }
            foreach (RequirementDef requirement in node.System.Def.TravelRequirements)
            {
                if (!sim.MeetsRequirements(requirement, null))
                {
                    if (logFailures)
                    {
                        SimGameState.logger.Log("Cannot travel to " + node.System.Name + ": requirements not met");
                    }
                    return false;
                }
            }
            return true;
        }

        public void FindRouteTo(StarSystem target, Action<AStar.AStarResult> onComplete)
        {
            AStar.AStarResult result = AStar.FindPath(CurPlanet, target != null ? GetSystemByID(target.ID) : null);
            SetPlannedPath(result);
            if (onComplete != null)
            {
                onComplete(result);
            }
        }

        /// <summary>
        /// Plans the route to the system; one picked on the map while the navigation screen shows it offers the course.
        /// </summary>
        public void SetSelectedSystem(StarSystemNode node)
        {
            CurSelected = node;
            SetPlannedPath(AStar.FindPath(CurPlanet, node));
            if (node != null && node != CurPlanet && Screen != null && Screen.StarmapVisible)
            {
                sim.RoomManager.NavRoom.navigationScreen.ShowTravelPopup(node.System, ProjectedTravelTime, ProjectedTravelCost,
                    sim.HasTravelContract && sim.ActiveTravelContract.TargetSystem == node.System.ID);
            }
        }

        public void SetSelectedSystem(StarSystem system)
        {
            SetSelectedSystem(system != null ? GetSystemByID(system.ID) : null);
        }

        private void SetPlannedPath(AStar.AStarResult result)
        {
            plannedPath = new List<StarSystemNode>();
            foreach (INavNode node in result.path)
            {
                plannedPath.Add((StarSystemNode)node);
            }
            int jumps = Mathf.Max(0, plannedPath.Count - 1);
            ProjectedTravelCost = jumps * sim.Constants.Finances.JumpShipCost;
            ProjectedTravelTime = jumps == 0 ? 0 : DistanceToJumpship() + Mathf.RoundToInt(result.cost) + sim.Constants.Travel.InSystemTravelTime;
            if (Screen != null)
            {
                Screen.SetPlannedPath(plannedPath);
            }
        }

        /// <summary>
        /// Days until the ship reaches the current system's jump point (0 when already there).
        /// </summary>
        public int DistanceToJumpship()
        {
            if (sim == null)
            {
                return 0;
            }
            switch (sim.TravelState)
            {
                case SimGameTravelStatus.AT_JUMP_POINT:
                case SimGameTravelStatus.WARMING_ENGINES:
                    return 0;
                case SimGameTravelStatus.TRANSIT_TO_JUMP:
                    return sim.TravelTime;
                default:
                    return sim.Constants.Travel.InSystemTravelTime;
            }
        }

        /// <summary>
        /// Makes the planned route the one the ship flies and starts the travel.
        /// </summary>
        public void SetActivePath()
        {
            if (plannedPath == null || plannedPath.Count < 2)
            {
                return;
            }
            ActivePath = plannedPath;
            Destination = ActivePath[ActivePath.Count - 1];
            if (!sim.StartTravel(ActivePath))
            {
                ClearActivePath();
            }
        }

        /// <summary>
        /// The system the next jump leads to, or null when no travel is under way.
        /// </summary>
        public StarSystem GetNextSystemInTravel()
        {
            if (ActivePath == null || CurPlanet == null)
            {
                return null;
            }
            int index = ActivePath.IndexOf(CurPlanet);
            return index >= 0 && index + 1 < ActivePath.Count ? ActivePath[index + 1].System : null;
        }

        /// <summary>
        /// Called by the sim when a jump lands in a new system.
        /// </summary>
        public void SetCurrentSystem(StarSystem system)
        {
            CurPlanet = GetSystemByID(system.ID);
            if (ActivePath != null && CurPlanet == Destination)
            {
                ClearActivePath();
            }
        }

        public void ClearActivePath()
        {
            ActivePath = null;
            Destination = null;
            plannedPath = null;
            if (Screen != null)
            {
                Screen.ClearPlannedPath();
            }
        }

        public void CancelTravelAndMoveToCurrentSystem()
        {
            ClearActivePath();
            if (sim != null)
            {
                sim.CancelTravel();
            }
        }
    }
}
