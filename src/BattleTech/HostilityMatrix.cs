using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Says how any two teams of a combat stand to each other. A team is friendly to itself. The neutral-to-all team
    /// and the world team are neutral to everyone, the hostile-to-all team is an enemy of everyone. The other teams
    /// form two sides: in single player the player, its support, the employer and the employer's ally against the
    /// targets and their ally; in multiplayer player 1 and its support against player 2 and its support (allied in
    /// co-op). Teams on one side are friendly, the two sides are enemies, and a team on no side is neutral.
    /// </summary>
    public class HostilityMatrix
    {
        private readonly CombatGameState combat;
        private readonly Dictionary<string, int> sideOfTeam = new Dictionary<string, int>();

        public HostilityMatrix(CombatGameState combat, EncounterPlayStyle playStyle)
        {
            this.combat = combat;
            sideOfTeam[TeamDefinition.Player1TeamDefinitionGuid] = 1;
            sideOfTeam[TeamDefinition.Player1SupportDefinitionGuid] = 1;
            if (playStyle == EncounterPlayStyle.SinglePlayer || playStyle == EncounterPlayStyle.INVALID_UNSET)
            {
                sideOfTeam[TeamDefinition.EmployerTeamDefinitionGuid] = 1;
                sideOfTeam[TeamDefinition.EmployersAllyTeamDefinitionGuid] = 1;
                sideOfTeam[TeamDefinition.TargetsTeamDefinitionGuid] = 2;
                sideOfTeam[TeamDefinition.TargetsAllyTeamDefinitionGuid] = 2;
            }
            int player2Side = playStyle == EncounterPlayStyle.MultiPlayerCoOp ? 1 : 2;
            sideOfTeam[TeamDefinition.Player2TeamDefinitionGuid] = player2Side;
            sideOfTeam[TeamDefinition.Player2SupportDefinitionGuid] = player2Side;
        }

        public Hostility GetHostility(string teamGuidA, string teamGuidB)
        {
            if (string.IsNullOrEmpty(teamGuidA) || string.IsNullOrEmpty(teamGuidB))
                return Hostility.NEUTRAL;
            if (teamGuidA == teamGuidB)
                return Hostility.FRIENDLY;
            if (teamGuidA == TeamDefinition.HostileToAllTeamDefinitionGuid || teamGuidB == TeamDefinition.HostileToAllTeamDefinitionGuid)
                return Hostility.ENEMY;
            int sideA, sideB;
            if (!sideOfTeam.TryGetValue(teamGuidA, out sideA) || !sideOfTeam.TryGetValue(teamGuidB, out sideB))
                return Hostility.NEUTRAL;
            return sideA == sideB ? Hostility.FRIENDLY : Hostility.ENEMY;
        }

        public Hostility GetHostility(Team teamA, Team teamB)
        {
            return GetHostility(teamA?.GUID, teamB?.GUID);
        }

        public bool IsFriendly(string teamGuidA, string teamGuidB) => GetHostility(teamGuidA, teamGuidB) == Hostility.FRIENDLY;
        public bool IsFriendly(Team teamA, Team teamB) => GetHostility(teamA, teamB) == Hostility.FRIENDLY;
        public bool IsEnemy(string teamGuidA, string teamGuidB) => GetHostility(teamGuidA, teamGuidB) == Hostility.ENEMY;
        public bool IsEnemy(Team teamA, Team teamB) => GetHostility(teamA, teamB) == Hostility.ENEMY;
        public bool IsNeutral(string teamGuidA, string teamGuidB) => GetHostility(teamGuidA, teamGuidB) == Hostility.NEUTRAL;
        public bool IsNeutral(Team teamA, Team teamB) => GetHostility(teamA, teamB) == Hostility.NEUTRAL;

        /// <summary>Anything not friendly may be shot at, so neutral buildings are fair targets.</summary>
        public bool CanShoot(string attackerTeamGuid, string targetTeamGuid) => GetHostility(attackerTeamGuid, targetTeamGuid) != Hostility.FRIENDLY;

        public bool IsTeamHostileToAll(Team team) => team != null && team.GUID == TeamDefinition.HostileToAllTeamDefinitionGuid;
        public bool IsTeamHostileToAll(string teamGuid) => teamGuid == TeamDefinition.HostileToAllTeamDefinitionGuid;

        public Hostility GetHostilityOfLocalPlayer(string teamGuid) => GetHostility(combat.LocalPlayerTeamGuid, teamGuid);
        public Hostility GetHostilityOfLocalPlayer(Team team) => GetHostilityOfLocalPlayer(team?.GUID);

        public bool IsLocalPlayerFriendly(string teamGuid) => GetHostilityOfLocalPlayer(teamGuid) == Hostility.FRIENDLY;
        public bool IsLocalPlayerFriendly(Team team) => IsLocalPlayerFriendly(team?.GUID);
        public bool IsLocalPlayerEnemy(string teamGuid) => GetHostilityOfLocalPlayer(teamGuid) == Hostility.ENEMY;
        public bool IsLocalPlayerEnemy(Team team) => IsLocalPlayerEnemy(team?.GUID);
        public bool IsLocalPlayerNeutral(string teamGuid) => GetHostilityOfLocalPlayer(teamGuid) == Hostility.NEUTRAL;
        public bool IsLocalPlayerNeutral(Team team) => IsLocalPlayerNeutral(team?.GUID);
    }
}
