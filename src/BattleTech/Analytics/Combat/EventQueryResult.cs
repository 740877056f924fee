/*
 * Holds one query hit: an outcome together with the activation, phase and round containing it,
 * plus a time-played figure. All values are fixed at construction, since every setter is private.
 */
namespace BattleTech.Analytics.Combat
{
    internal class EventQueryResult
    {
        public float TimePlayed { get; private set; }

        public Round Round { get; private set; }

        public Phase Phase { get; private set; }

        public Activation Activation { get; private set; }

        public Outcome Outcome { get; private set; }

        public EventQueryResult(float timePlayed, Round round, Phase phase, Activation activation, Outcome outcome)
        {
            this.TimePlayed = timePlayed;
            this.Round = round;
            this.Phase = phase;
            this.Activation = activation;
            this.Outcome = outcome;
        }
    }
}
