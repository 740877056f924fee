namespace BattleTech.Common.Events.Types
{
    /// <summary>
    /// Identifies a hosted lobby: the host's server token, its owner and the id the services
    /// gave it. Two ids are equal when all three match.
    /// </summary>
    public class BTLobbyID
    {
        private const char Separator = '|';

        public string Id { get; set; }
        public string ServerToken { get; set; }
        public string OwnerId { get; set; }

        /// <summary>
        /// True for a placeholder made by CreateLocal that the services have not yet given an id.
        /// </summary>
        public bool IsLocal
        {
            get { return string.IsNullOrEmpty(Id); }
        }

        public static BTLobbyID CreateLocal(string serverToken, string ownerId)
        {
            return new BTLobbyID { ServerToken = serverToken, OwnerId = ownerId };
        }

        /// <summary>
        /// Reads the form written by ToString; a value without separators is taken as the id.
        /// </summary>
        public static BTLobbyID Create(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            string[] parts = value.Split(Separator);
            if (parts.Length < 3)
                return new BTLobbyID { Id = value };
            return new BTLobbyID { Id = parts[0], ServerToken = parts[1], OwnerId = parts[2] };
        }

        public override string ToString()
        {
            return string.Concat(Id, Separator, ServerToken, Separator, OwnerId);
        }

        public override bool Equals(object obj)
        {
            BTLobbyID other = obj as BTLobbyID;
            return other != null && other.Id == Id && other.ServerToken == ServerToken && other.OwnerId == OwnerId;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public static bool operator ==(BTLobbyID a, BTLobbyID b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(BTLobbyID a, BTLobbyID b)
        {
            return !(a == b);
        }
    }
}
