using System;
using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Holds the shared behaviour-variable scopes read from the BehaviorVariableScope data: "global", and one per unit
    /// role ("role_brawler"), AI personality ("personality_aggressive") and AI skill ("skill_reckless"). A scope with no
    /// data file stays absent and the lookup falls through to the next layer.
    /// </summary>
    public class BehaviorVariableScopeManager
    {
        public const string GlobalScopeId = "global";

        private readonly Dictionary<string, BehaviorVariableScope> scopes = new Dictionary<string, BehaviorVariableScope>();

        public BehaviorVariableScopeManager(GameInstance gameInstance)
        {
            List<string> ids = new List<string> { GlobalScopeId };
            AddIds(ids, "role_", typeof(UnitRole));
            AddIds(ids, "personality_", typeof(AIPersonality));
            AddIds(ids, "skill_", typeof(AISkillID));
            Data.LoadRequest request = gameInstance.DataManager.CreateLoadRequest(null, false);
            foreach (string id in ids)
            {
                request.AddLoadRequest<string>(BattleTechResourceType.BehaviorVariableScope, id, OnScopeLoaded, false);
            }
            request.ProcessRequests(10u);
        }

        private static void AddIds(List<string> ids, string prefix, Type enumType)
        {
            foreach (string name in Enum.GetNames(enumType))
            {
                if (name != "Undefined")
                {
                    ids.Add(prefix + name.ToLowerInvariant());
                }
            }
        }

        private void OnScopeLoaded(string id, string json)
        {
            BehaviorVariableScope scope = new BehaviorVariableScope();
            scope.FromJSON(json);
            scopes[id] = scope;
        }

        private BehaviorVariableScope GetScope(string id)
        {
            BehaviorVariableScope scope;
            return scopes.TryGetValue(id, out scope) ? scope : null;
        }

        /// <summary>Never null: an empty scope stands in until the global data is loaded.</summary>
        public BehaviorVariableScope GetGlobalScope()
        {
            BehaviorVariableScope scope = GetScope(GlobalScopeId);
            if (scope == null)
            {
                scope = new BehaviorVariableScope();
                scopes[GlobalScopeId] = scope;
            }
            return scope;
        }

        public BehaviorVariableScope GetScopeForRole(UnitRole role) => GetScope("role_" + role.ToString().ToLowerInvariant());

        public BehaviorVariableScope GetScopeForAIPersonality(AIPersonality personality) => GetScope("personality_" + personality.ToString().ToLowerInvariant());

        public BehaviorVariableScope GetScopeForAISkill(AISkillID skill) => GetScope("skill_" + skill.ToString().ToLowerInvariant());
    }
}
