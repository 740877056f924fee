/*
 * Reports a MechWarrior skill increase by holding the pilot before and after the change, and works
 * out on request which of the four skills rose and by how much. UpgradedPilotSkills has no backing
 * field. Each read calls CalculateUpgradedPilotSkills again, so the result reflects both pilots as
 * they stand at that moment.
 */
using BattleTech;
using ZENVORIA.Util;
using System.Collections.Generic;

public class ReportMechWarriorSkillUpMessage : MessageCenterMessage
{
    public Pilot originalPilot;
    public Pilot upgradedPilot;

    /// <summary>
    /// These keys label each skill in the computed dictionary; being distinct constants, each is
    /// added at most once.
    /// </summary>
    private const string GUN = "Gunnery";
    private const string PIL = "Piloting";
    private const string TAC = "Tactics";
    private const string GUT = "Guts";

    public Dictionary<string, int> UpgradedPilotSkills
    {
        get { return CalculateUpgradedPilotSkills(); }
    }

    public ReportMechWarriorSkillUpMessage(Pilot originalPilot, Pilot upgradedPilot)
    {
        this.originalPilot = originalPilot;
        this.upgradedPilot = upgradedPilot;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportMechwarriorSkillUp; }
    }

    private Dictionary<string, int> CalculateUpgradedPilotSkills()
    {
        Dictionary<string, int> upgradedDict = new Dictionary<string, int>();

        // Only strictly positive differences are added, so an unchanged or lowered skill is left
        // out. For example, original Gunnery 3 and upgraded Gunnery 5, with every other skill
        // equal, gives the single entry Gunnery = 2. No rise at all gives an empty dictionary.
        // Both pilots must be non-null here, because reading a skill through a null reference
        // throws.
        if (upgradedPilot.Gunnery - originalPilot.Gunnery > 0)
        {
            upgradedDict.Add(GUN, upgradedPilot.Gunnery - originalPilot.Gunnery);
        }

        if (upgradedPilot.Piloting - originalPilot.Piloting > 0)
        {
            upgradedDict.Add(PIL, upgradedPilot.Piloting - originalPilot.Piloting);
        }

        if (upgradedPilot.Tactics - originalPilot.Tactics > 0)
        {
            upgradedDict.Add(TAC, upgradedPilot.Tactics - originalPilot.Tactics);
        }

        if (upgradedPilot.Guts - originalPilot.Guts > 0)
        {
            upgradedDict.Add(GUT, upgradedPilot.Guts - originalPilot.Guts);
        }

        return upgradedDict;
    }

    public override string ToJSON()
    {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json)
    {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate()
    {
        return JSONSerializationUtility.ToJSON(new ReportMechWarriorSkillUpMessage(null, null));
    }
}
