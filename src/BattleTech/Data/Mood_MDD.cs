/*
 * Holds a mood's ID, names and tag set ID, and loads the matching mood settings by name on first
 * request, keeping them for later reads.
 */
using BattleTech.Rendering.Mood;

namespace BattleTech.Data {
  public class Mood_MDD {
    MoodSettings moodSettings;

    public string MoodID { get; private set; }
    public string Name { get; private set; }
    public string FriendlyName { get; private set; }
    public string TagSetID { get; private set; }

    public Mood_MDD() {}
    public Mood_MDD(string id, string name, string friendlyName, string tagSetID) {
      MoodID = id;
      Name = name;
      FriendlyName = friendlyName;
      TagSetID = tagSetID;
    }

    public MoodSettings MoodSettings {
      get {
        // With no name, nothing is loaded and null is returned.
        if (string.IsNullOrEmpty(Name)) {
          return null;
        }

        // If the load returns null, the field stays null, so the next read tries again.
        if (moodSettings == null) {
          moodSettings = MoodSettings.LoadByName(Name);
        }
        return moodSettings;
      }
    }
  }
}
