using System;
using BattleTech.Serialization;
namespace BattleTech.Serialization.Factories
{
    /// <summary>
    /// A DateTime is stored as its seconds since 1970-01-01, the count that the profile's login crypto keys on, and
    /// read back as a UTC time.
    /// </summary>
    [SerializableContract("DateTimeSerializationFactory")]
    public class DateTimeSerializationFactory : ISerializationFactory
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        [SerializableMember(SerializationTarget.All)]
        public double TimeStamp { get; set; }

        public void Pack(Type type, object instance)
        {
            TimeStamp = ((DateTime)instance).Subtract(Epoch).TotalSeconds;
        }

        public object Unpack(Type type)
        {
            return Epoch.AddTicks((long)Math.Round(TimeStamp * TimeSpan.TicksPerSecond));
        }

        public System.Type[] HandlesTypes()
        {
            return new Type[] { typeof(DateTime) };
        }
    }
}
