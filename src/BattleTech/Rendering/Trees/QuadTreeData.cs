namespace BattleTech.Rendering.Trees
{
    public class QuadTreeData { }
}
