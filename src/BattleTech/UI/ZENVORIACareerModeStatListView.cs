namespace BattleTech.UI {
    /// <summary>
    /// generic subclass of ZENVORIALoopScrollRect that's exclusively for career mode stat entries
    /// </summary>

    public class ZENVORIACareerModeStatListView : ZENVORIALoopScrollRect<SGCareerStatListItem, CareerModeStatDataObject> {

        protected override void SetData(SGCareerStatListItem component, CareerModeStatDataObject statData) {
            // Resets world z on reused items so every entry sits at z 0.
            var s = component.transform.position;
            s.z = 0;
            component.transform.position = s;

            component.SetupView(statData.GetScoreType());
        }

    }

}
